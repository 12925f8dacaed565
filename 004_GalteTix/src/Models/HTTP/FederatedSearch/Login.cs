/*
 * Puts a Space under the JSON key 3dspace, a name that no C# identifier can take.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Login
    {
        [JsonPropertyName("3dspace")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Space Space { get; set; }
    }
}
