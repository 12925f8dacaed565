/*
 * Binds a reply whose info element carries a JSON payload, and reads the access token and the
 * reauthentication URL from that payload.
 */
using System.Text.Json;
using GalteTix.Models.HTTP.Passport;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.Responses
{
    [XmlRoot(ElementName = "response")]
    public class GetCasTransientResponse : AbstractIECResponse
    {
        [XmlElement(ElementName = "info")]
        public Info Info { get; set; }

        public static GetCasTransientResponse LoadFromXML(string xmlStringContent)
        {
            return LoadFromXML<GetCasTransientResponse>(xmlStringContent);
        }

        /// <summary>
        /// Any failure, such as a missing info element or invalid JSON, is caught and gives null.
        /// The JSON is parsed again on every call.
        /// </summary>
        public GetTransientTokenResponse GetTransientTokenResponseObject()
        {
            try
            {
                return JsonSerializer.Deserialize<GetTransientTokenResponse>(this.Info.Cas_transient);
            }
            catch
            {
                return null;
            }
        }

        public string GetTransientToken()
        {
            // Gives an empty string rather than null when the payload cannot be read or lacks the
            // field.
            return GetTransientTokenResponseObject()?.AccessToken ?? "";
        }

        public string GetAuthenticatedUrl()
        {
            return GetTransientTokenResponseObject()?.X3DsReauthUrl ?? "";
        }
    }
}
