/*
 * CAD integration reply; TotalItems is a plain long, so a missing count reads as 0, and every key
 * is written, nulls included.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class CadDesignIntegrationApiResult
    {
        [JsonPropertyName("totalItems")]
        public long TotalItems { get; set; }

        [JsonPropertyName("member")]
        public List<Member> Member { get; set; }

        [JsonPropertyName("nlsLabel")]
        public NlsLabel NlsLabel { get; set; }
    }
}
