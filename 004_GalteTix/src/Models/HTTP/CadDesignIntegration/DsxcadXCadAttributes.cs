/*
 * Holds the single cadorigin string nested under "dsxcad:xCADAttributes".
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class DsxcadXCadAttributes
    {
        [JsonPropertyName("cadorigin")]
        public string Cadorigin { get; set; }
    }
}
