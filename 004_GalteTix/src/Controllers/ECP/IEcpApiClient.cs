using GalteTix.Models;

namespace GalteTix.Controllers.ECP
{
    /// <summary>
    /// Client for the ECP web services.
    /// </summary>
    public interface IEcpApiClient : IDisposable
    {
        /// <summary>
        /// Gets the authentication information of the ECP platform.
        /// </summary>
        public WebServiceResponseHolder<Models.ECP.EcpPlatformInfoResponse> GetPlatformInfo();

        /// <summary>
        /// Gets the information of the file with the given identifier.
        /// </summary>
        public WebServiceResponseHolder<Models.ECP.GetFileInfoResponse> GetFileInfo(string fileId);

        /// <summary>
        /// Gets the drag and drop information described by the given JSON content.
        /// </summary>
        public WebServiceResponseHolder<Models.ECP.V1.DragAndDropInfoResponse> GetDragAndDropInfo(string jsonString);
    }
}
