/*
 * Binds a CAS service ticket validation reply with XmlSerializer. The serviceResponse root holds
 * an authenticationSuccess or authenticationFailure child, and whichever child is absent leaves
 * its property null.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.HTTP.Passport
{
    [XmlRoot(ElementName = "serviceResponse", Namespace = "http://www.yale.edu/tp/cas")]
    public class ServiceTicketValidationResponse
    {
        [XmlElement(ElementName = "authenticationFailure", Namespace = "http://www.yale.edu/tp/cas")]
        public AuthenticationFailure AuthenticationFailure { get; set; }

        [XmlElement(ElementName = "authenticationSuccess", Namespace = "http://www.yale.edu/tp/cas")]
        public AuthenticationSuccess AuthenticationSuccess { get; set; }

        /// <summary>
        /// Captures the xmlns:cas prefix declaration, since that attribute sits in the namespace
        /// reserved for xmlns attributes.
        /// </summary>
        [XmlAttribute(AttributeName = "cas", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Cas { get; set; }
    }
}
