/*
 * Wraps an Attributes block under the "attributes" key, written even when null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class CreateOrUpdateNonPsRepresentationRequest
    {
        [JsonPropertyName("attributes")]
        public Attributes Attributes { get; set; }
    }
}
