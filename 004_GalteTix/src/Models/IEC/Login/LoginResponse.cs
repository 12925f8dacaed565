using System;
using System.Linq;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    /// <summary>
    /// Returned login reply; the three flags are fields, while the version is a property.
    /// </summary>
    [XmlRoot(ElementName = "response")]
    public class LoginResponse
        : AbstractIECResponse
    {
        [XmlAttribute(AttributeName = "ssologin")]
        public bool Ssologin;
        [XmlAttribute(AttributeName = "unifiedlogin")]
        public bool Unifiedlogin;
        [XmlAttribute(AttributeName = "supportsecuritycontext")]
        public bool Supportsecuritycontext;
        [XmlAttribute(AttributeName = "displayversion")]
        public string DisplayVersion { get; set; }

        [XmlElement(ElementName = "info")]
        public Info Info { get; set; }


        /// <summary>
        /// Returns the name of the first context whose isdefault is true, or null when none is,
        /// or when the reply has no info or no context list, as a failed login's has not.
        /// Convert.ToBoolean throws on text other than true or false, and a null flag is read as
        /// false.
        /// </summary>
        public virtual string GetSelectedUserSecurityContext()
        {
            return this.Info?.SecurityContext?.Where(usc => Convert.ToBoolean(usc.Isdefault))
                .Select(usc => usc.Name).FirstOrDefault();
        }

        /// <summary>
        /// Hides the base loader so the result is already typed as LoginResponse.
        /// </summary>
        public static new LoginResponse LoadFromXML(string xmlStringContent)
        {
            return AbstractIECResponse.LoadFromXML<LoginResponse>(xmlStringContent);
        }
    }
}
