/*
 * Maps the InterfaceList object with its single XCADRepExtension string, which is omitted on write
 * when null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class InterfaceList
    {
        [JsonPropertyName("XCADRepExtension")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string XcadRepExtension { get; set; }
    }
}
