/*
 * Two platform flags, messaging and share; a missing key reads as false.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Compass
{
    public class Config
    {
        [JsonPropertyName("messaging")]
        public bool Messaging { get; set; }

        [JsonPropertyName("share")]
        public bool Share { get; set; }
    }
}
