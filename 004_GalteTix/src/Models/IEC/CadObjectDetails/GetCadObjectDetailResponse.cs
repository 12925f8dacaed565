using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{
    /// <summary>
    /// Root element must be "response" or XmlSerializer rejects the document.
    /// </summary>
    [XmlRoot(ElementName = "response")]
    public class GetCadObjectDetailResponse : AbstractIECResponse
    {
        /// <summary>
        /// Defines if the call of cadobjdetails might try to resolve any UUID conflicts automatically whithin this call.
        /// </summary>
        [XmlAttribute(AttributeName = "canresolveuuidconflict")]
        public string CanResolveUuidConflict { get; set; }

        /// <summary>
        /// Contains a Transaction ID, for example 0000008edb9813d2. This Transaction ID is not yet used anywhere and most
        /// likely will never be used.
        /// </summary>
        [XmlAttribute(AttributeName = "transactionuid")]
        public string TransactionUid { get; set; }

        /// <summary>
        /// Null when the response carries no info element, so check it before reading Cadobjectlist
        /// or RelationshipList.
        /// </summary>
        [XmlElement(ElementName = "info")]
        public Info Info { get; set; }

        /// <summary>
        /// Static entry point so callers need not pass the generic type argument.
        /// </summary>
        public static GetCadObjectDetailResponse LoadFromXML(string xmlStringContent)
        {
            // Delegates to the generic loader in AbstractIECResponse.
            return LoadFromXML<GetCadObjectDetailResponse>(xmlStringContent);
        }
    }
}
