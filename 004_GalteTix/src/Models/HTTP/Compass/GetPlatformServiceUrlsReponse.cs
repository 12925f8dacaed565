/*
 * Pairs a numeric reply code with a list of Platform objects, reusing the Platform type from the
 * user-data reply.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Compass
{
    public class GetPlatformServiceUrlsReponse
    {
        [JsonPropertyName("code")]
        public long Code { get; set; }

        [JsonPropertyName("platforms")]
        public List<Platform> Platforms { get; set; }
    }
}
