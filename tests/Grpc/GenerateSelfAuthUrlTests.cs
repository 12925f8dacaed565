/*
 * Checks that GenerateSelfAuthUrl matches its descriptor entry and encodes its one bool field the
 * same way in binary and JSON.
 */
using Google.Protobuf;
using PelteRia.grpc;
using Xunit;

namespace Tests.Grpc
{
    /// <summary>
    /// GenerateSelfAuthUrl is written by hand beside the generated file: it must be the third
    /// message of the generated descriptor, and serialize as that descriptor says.
    /// </summary>
    public class GenerateSelfAuthUrlTests
    {
        [Fact]
        public void DescriptorIsTheThirdMessageOfTheServiceFile()
        {
            var descriptor = GenerateSelfAuthUrl.Descriptor;

            // Descriptor indexes are zero-based, so 2 is the third message.
            Assert.Equal(2, descriptor.Index);
            Assert.Equal("GenerateSelfAuthUrl", descriptor.Name);
            Assert.Same(PelteRiaConnectionAddinServiceReflection.Descriptor, descriptor.File);
            Assert.Equal(typeof(GenerateSelfAuthUrl), descriptor.ClrType);
            Assert.Equal("gen_self_auth_url", descriptor.FindFieldByNumber(1).Name);
        }

        [Fact]
        public void WireAndJsonFormsRoundTrip()
        {
            var message = new GenerateSelfAuthUrl { GenSelfAuthUrl = true };

            byte[] bytes = message.ToByteArray();
            // 0x08 is the tag for field 1 with varint wire type (1 << 3 | 0), and 0x01 encodes
            // true.
            Assert.Equal(new byte[] { 0x08, 0x01 }, bytes);
            Assert.Equal(message, GenerateSelfAuthUrl.Parser.ParseFrom(bytes));
            // A false bool is the proto3 default, so no field is written and the output is empty.
            Assert.Empty(new GenerateSelfAuthUrl().ToByteArray());

            string json = JsonFormatter.Default.Format(message);
            // JSON uses the lowerCamelCase form of gen_self_auth_url.
            Assert.Equal("{ \"genSelfAuthUrl\": true }", json);
            Assert.Equal(message, JsonParser.Default.Parse<GenerateSelfAuthUrl>(json));
        }
    }
}
