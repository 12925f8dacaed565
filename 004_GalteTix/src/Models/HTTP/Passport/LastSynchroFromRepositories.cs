/*
 * Maps an object with one extrawsrest number; as a plain long, a value of 0 is omitted on write.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Passport
{
    public class LastSynchroFromRepositories
    {
        [JsonPropertyName("extrawsrest")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long Extrawsrest { get; set; }
    }
}
