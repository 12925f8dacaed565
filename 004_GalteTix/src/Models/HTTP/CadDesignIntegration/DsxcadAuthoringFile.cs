/*
 * Names an authoring file with its receipt and MD5 value; all three are written even when null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class DsxcadAuthoringFile
    {
        [JsonPropertyName("filename")]
        public string Filename { get; set; }

        [JsonPropertyName("receipt")]
        public string Receipt { get; set; }

        [JsonPropertyName("MD5")]
        public string Md5 { get; set; }
    }
}
