using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Space
{
    /// <summary>
    /// Defines a ticket storing class
    /// </summary>
    public class FcsTicket
    {
        /// <summary>
        /// The JSON key is "ticketURL"; the property name differs from the key, so only the
        /// attribute binds it.
        /// </summary>
        [JsonPropertyName("ticketURL")]
        public string Url { get; set; }

        /// <summary>
        /// takes the logical name of the property used to transfer the course to the tomcat container.
        /// </summary>
        [JsonPropertyName("jobticket")]
        public string ParameterName { get; set; }

        /// <summary>
        /// stores a number of tickets. In FCS / Java Backend it turns out that there typically only one ticket is stored.
        /// But might change within an upcoming release
        /// </summary>
        [JsonPropertyName("tickets")]
        public List<string> Tickets { get; set; }
    }
}
