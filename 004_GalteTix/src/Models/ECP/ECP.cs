/*
 * Response shapes for platform info and file metadata. Each property is left out when writing only
 * if it is null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.ECP
{
    public class EcpPlatformInfoResponse
    {
        [JsonPropertyName("dsCompassUrl"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string DsCompassUrl { get; set; }

        [JsonPropertyName("tenant"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Tenant { get; set; }
    }

    public class GetFileInfoResponse
    {
        [JsonPropertyName("name"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Name { get; set; }

        /// <summary>
        /// Size and creation date are nullable numbers, so an absent field reads as null rather
        /// than 0. The date is kept as the raw number, with no conversion.
        /// </summary>
        [JsonPropertyName("length"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public long? Length { get; set; }

        [JsonPropertyName("mimeType"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string MimeType { get; set; }

        [JsonPropertyName("creationDate"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public long? CreationDate { get; set; }

        [JsonPropertyName("downloadUrl"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string DownloadUrl { get; set; }
    }
}
