/*
 * Lets a string property take any JSON value: numbers become their text, strings pass through, and
 * other values come back as text through JsonElement. Writing emits a JSON string, so a value read
 * from the number 42 is written back as "42".
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace GalteTix.Converters
{
    public class AutoNumberToStringConverter : JsonConverter<object>
    {
        /// <summary>
        /// Only string targets are claimed, so this converter applies to string properties even
        /// though it is declared over object.
        /// </summary>
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(string) == typeToConvert;
        }

        public override object Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Number)
            {
                // Integers that fit in a long keep their exact digits, for example 42 gives "42".
                // Anything else goes through double, so 1.5 gives "1.5", formatted with the
                // invariant culture as in JSON.
                if (!reader.TryGetInt64(out long longValue))
                {
                    double doubleValue = reader.GetDouble();
                    return doubleValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                return longValue.ToString();
            }
            else if (reader.TokenType == JsonTokenType.String)
            {
                return reader.GetString();
            }
            // Objects, arrays and literals end up here. ParseValue reads the whole value, which
            // also moves the reader past it, and an object or array comes back as its raw JSON
            // text. The clone no longer depends on the pooled document that the using block
            // disposes.
            using (JsonDocument document = JsonDocument.ParseValue(ref reader))
            {
                JsonElement rootElement = document.RootElement.Clone();
                return rootElement.ToString();
            }
        }

        public override void Write(
            Utf8JsonWriter writer,
            object value,
            JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString());
        }
    }
}
