/*
 * Deserializes small JSON documents into two models and checks how their converters shape one
 * member. Role.Casual keeps any JSON value as text and writes it back as a string. TagValue.Object
 * turns one string, or an array of strings, into a string array.
 */
using System.Text.Json;
using GalteTix.Models.App3DSpace;
using GalteTix.Models.HTTP.Compass;
using Xunit;

namespace Tests.GalteTix
{
    /// <summary>
    /// The converters as the models that carry them apply them. A member after the converted one
    /// checks that the converter leaves the reader where the next member starts.
    /// </summary>
    public class ConverterTests
    {
        /// <summary>
        /// A boolean comes back capitalized as "True", not "true", while an object keeps its raw
        /// JSON text.
        /// </summary>
        [Theory]
        [InlineData("42", "42")]
        [InlineData("\"abc\"", "abc")]
        [InlineData("true", "True")]
        [InlineData("{\"a\":[1]}", "{\"a\":[1]}")]
        public void RoleCasualReadsAnyValueAsText(string casual, string expected)
        {
            var role = JsonSerializer.Deserialize<Role>("{\"casual\":" + casual + ",\"id\":\"r\"}");

            Assert.Equal(expected, role.Casual);
            Assert.Equal("r", role.Id);
        }

        [Fact]
        public void RoleCasualIsWrittenAsAString()
        {
            var role = JsonSerializer.Deserialize<Role>("{\"casual\":42}");

            // The number 42 that was read in is serialized back quoted, as "42".
            Assert.Equal("{\"casual\":\"42\"}", JsonSerializer.Serialize(role));
        }

        /// <summary>
        /// A number or a nested object is not an error: each yields an empty array, just as []
        /// does.
        /// </summary>
        [Theory]
        [InlineData("\"a\"", new[] { "a" })]
        [InlineData("[\"a\",\"b\"]", new[] { "a", "b" })]
        [InlineData("[]", new string[0])]
        [InlineData("5", new string[0])]
        [InlineData("{\"x\":{\"y\":1}}", new string[0])]
        public void TagValueObjectReadsOneStringOrAnArray(string value, string[] expected)
        {
            var tag = JsonSerializer.Deserialize<TagValue>("{\"object\":" + value + ",\"field\":\"f\"}");

            Assert.Equal(expected, tag.Object);
            Assert.Equal("f", tag.Field);
        }
    }
}
