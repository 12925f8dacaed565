/*
 * Declares document operations keyed by ids: fetching by id or by parent, creating a revision,
 * deleting, detaching from a parent, and storing a file as a document tied to a parent.
 */
using GalteTix.Models;
using GalteTix.Models.HTTP.Document;
using GalteTix.Models.HTTP.Lifecycle;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface IDocumentApiClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<Document> GetDocumentById(string docId);
        PlatformResponseHolder<Document> GetDocumentByParentId(string parentId);
        PlatformResponseHolder<LifeCycleResult> CreateDocumentRevision(string documentPhId);
        PlatformResponseHolder<Document> DeleteDocumentById(string docId);
        PlatformResponseHolder<Document> DisconnectFromParent(string documentId, string parentId);

        /// <summary>
        /// documentPhId, createANewRevision and title are optional; a bare call passes null, false
        /// and null.
        /// </summary>
        PlatformResponseHolder<Document> StoreAssociateDocument(string parentId,
            string filePath,
            string documentPhId= null,
            bool createANewRevision = false,
            string title = null);
    }
}
