/*
 * Request body of five strings for a CAD attach call; nulls are written as JSON null, and the id
 * uses the upper-case key "ID".
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class AttachRequest
    {
        [JsonPropertyName("cadlinktype")]
        public string Cadlinktype { get; set; }

        [JsonPropertyName("ID")]
        public string Id { get; set; }

        [JsonPropertyName("source")]
        public string Source { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("relativePath")]
        public string RelativePath { get; set; }
    }
}
