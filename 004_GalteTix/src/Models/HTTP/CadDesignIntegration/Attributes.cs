/*
 * Supplies the attribute block of a representation request: title and description, three optional
 * string markers, and two nested objects whose keys carry the "dsxcad:" prefix.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class Attributes
    {
        /// <summary>
        /// Title and Description have no ignore condition, so they are written as JSON null when
        /// unset, unlike every property below them.
        /// </summary>
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("cadtype")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Cadtype { get; set; }

        [JsonPropertyName("weaktype")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Weaktype { get; set; }

        [JsonPropertyName("cestamp")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Cestamp { get; set; }

        [JsonPropertyName("dsxcad:xCADAttributes")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DsxcadXCadAttributes DsxcadXCadAttributes { get; set; }

        [JsonPropertyName("dsxcad:AuthoringFile")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DsxcadAuthoringFile DsxcadAuthoringFile { get; set; }
    }
}
