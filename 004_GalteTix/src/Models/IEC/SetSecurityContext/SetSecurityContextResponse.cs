/*
 * Binds the setsecuritycontext reply and turns the JSON held in its info element into a flat list
 * of services, with one entry for each tenant and service pair.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Serialization;
using GalteTix.Models.HTTP.Compass;

namespace GalteTix.Models.IEC.SetSecurityContext
{
    [XmlRoot(ElementName = "response")]
    public class SetSecurityContextResponse : AbstractIECResponse
    {
        [XmlAttribute(AttributeName = "securitycontext")]
        public string Securitycontext;

        [XmlAttribute(AttributeName = "displayversion")]
        public string DisplayVersion { get; set; }

        [XmlElement(ElementName = "info")]
        public Info Info { get; set; }

        [XmlText]
        public string Text;

        /// <summary>
        /// Services_info is expected to be a JSON object keyed by tenant, whose values are objects
        /// keyed by service id, each with a url. For example, {"T1":{"3dspace":{"url":"u"}}} yields
        /// one Service with Tenant T1, Id and Name 3dspace, and Url u. Any exception, such as a
        /// missing info element, invalid JSON or an entry without url, gives null rather than a
        /// partial list.
        /// </summary>
        public virtual List<Service> GetServicesDefinition()
        {
            try
            {
                var serviceList = new List<Service>();
                
                JsonObject servicesTenantMapping = JsonNode.Parse(Info.Services_info).AsObject();

                foreach (var tenantEntry in servicesTenantMapping)
                {
                    foreach (var serviceEntry in tenantEntry.Value.AsObject())
                    {
                        serviceList.Add(new Service()
                        {
                            Tenant = tenantEntry.Key,
                            Id = serviceEntry.Key,
                            Name = serviceEntry.Key,
                            Url = tenantEntry.Value[serviceEntry.Key]["url"].ToString()
                        });
                    }
                }

                return serviceList;
            }
            catch
            {
                return null;
            }
        }

        public static SetSecurityContextResponse LoadFromXML(string xmlStringContent)
        {
            return LoadFromXML<SetSecurityContextResponse>(xmlStringContent);
        }
    }
}
