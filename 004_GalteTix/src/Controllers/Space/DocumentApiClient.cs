/*
 * Wraps the document modeler web service for fetching, deleting and detaching documents, creating
 * lifecycle revisions, and uploading a local file as a document linked to a parent through the
 * "SpecificationDocument" relation. Most public methods check their input, build a RestRequest on
 * a path from GetApiUrl and return the PlatformResponseHolder from ExecuteRequest; bad input comes
 * back in DebugErrorMessage without any request being sent. StoreAssociateDocument picks one of
 * three upload paths, and each path first calls SendFileToFCS and uses the string it returns as
 * the document's receipt. The revision path chains a checkin ticket, a lifecycle revision, a
 * fetch, an update and a parent relink, and it stops at the first step that fails. Callers detect
 * failure by a null or empty FormattedPlatformResponse, so every early exit leaves that value
 * unset.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using GalteTix.Converters;
using GalteTix.Models;
using GalteTix.Models.HTTP.Document;
using GalteTix.Models.HTTP.Lifecycle;
using GalteTix.Models.HTTP.Space;
using Dassault.Systemes.FrameworkExtensions.Collection;
using RestSharp;
using File = GalteTix.Models.HTTP.Document.File;

namespace GalteTix.Controllers.Space
{
    /// <summary>
    /// Client for document operations in one security context, exposed through IDocumentApiClient;
    /// request execution, logging and URL building come from the Abstract3DSpaceWebServiceClient
    /// base.
    /// </summary>
    public class DocumentApiClient : Abstract3DSpaceWebServiceClient, IDocumentApiClient
    {
        /// <summary>
        /// Internal, so instances can only be created inside this assembly; the connection info and
        /// security context are handed unchanged to the base client.
        /// </summary>
        internal DocumentApiClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) :
            base(platformConnectionInfo, securityContext)
        {
        }


        /// <summary>
        /// How to use
        /// https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=e1ad6044-3f6c-4dda-9516-d18b98faf308#document-get-a-document-by-its-id-_keyword_
        /// </summary>
        /// <param name="docId"></param>
        /// <returns></returns>
        public PlatformResponseHolder<Document> GetDocumentById(string docId)
        {
            // Without this guard an empty id would turn the path into the bare documents
            // collection, so the call returns a holder with only an error message instead.
            if (string.IsNullOrEmpty(docId))
            {
                return new PlatformResponseHolder<Document> { DebugErrorMessage = "docId is null or empty" };
            }
            RestRequest request = new RestRequest(GetApiUrl($"/resources/v1/modeler/documents/{docId}"));
            return ExecuteRequest<Document>(request, "Get a document by its ID");
        }

        /// <summary>
        /// https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=e1ad6044-3f6c-4dda-9516-d18b98faf308#document-get-a-document-by-its-id-_keyword_
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public PlatformResponseHolder<Document> GetDocumentByParentId(string parentId)
        {
            if (string.IsNullOrEmpty(parentId))
            {
                return new PlatformResponseHolder<Document> { DebugErrorMessage = "parentId is null or empty" };
            }
            // The id is already interpolated into the path, so the URL segment added next has no
            // placeholder to fill.
            RestRequest request = new RestRequest(GetApiUrl($"/resources/v1/modeler/documents/parentId/{parentId}"));
            request.AddUrlSegment("parentId", parentId);
            // These query values limit the lookup to documents reached from the parent through the
            // SpecificationDocument relation, and include the parents in the returned data.
            request.AddQueryParameter("parentDirection", "from");
            request.AddQueryParameter("parentRelName", "SpecificationDocument");
            request.AddQueryParameter("$include", "parents");

            return ExecuteRequest<Document>(request, "Get a document by it's parent ID");
        }

        /// <summary>
        /// https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=e1ad6044-3f6c-4dda-9516-d18b98faf308#document-create-a-document
        /// </summary>
        /// <returns></returns>
        public PlatformResponseHolder<LifeCycleResult> CreateDocumentRevision(string documentPhId)
        {
            // An ExpandoObject cast to IDictionary<string, object> serializes as a JSON object
            // whose keys are the dynamic members, giving a body of the form {"data":[{"id":...}]}.
            dynamic data = new ExpandoObject();
            data.data = new List<Data>
            {
                new Data
                {
                    Id = documentPhId
                }
            };
            // The id sent here identifies the document to derive the new revision from; the
            // LifeCycleResult that comes back lists the created objects, and each carries the id
            // it derived from.
            RestRequest request = new RestRequest(GetApiUrl("/resources/v1/modeler/dslc/version/create"),Method.Post);
            request.AddJsonBody((IDictionary<string, object>)data, RestSharp.ContentType.Json);

            return ExecuteRequest<LifeCycleResult>(request, "create new document revision from lifecycle");
        }

        /// <summary>
        /// https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=e1ad6044-3f6c-4dda-9516-d18b98faf308#document-delete-document-by-its-id-_keyword_
        /// </summary>
        /// <param name="docId"></param>
        /// <returns></returns>
        public PlatformResponseHolder<Document> DeleteDocumentById(string docId)
        {
            // Same guard as GetDocumentById, so that an empty id never reaches a DELETE on the
            // collection path.
            if (string.IsNullOrEmpty(docId))
            {
                return new PlatformResponseHolder<Document> { DebugErrorMessage = "docId is null or empty" };
            }
            RestRequest request = new RestRequest(GetApiUrl($"/resources/v1/modeler/documents/{docId}"), Method.Delete);
            return ExecuteRequest<Document>(request, "Delete document by its ID");
        }

        /// <summary>
        /// https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=e1ad6044-3f6c-4dda-9516-d18b98faf308#document-create-or-update-a-document
        /// and https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=e1ad6044-3f6c-4dda-9516-d18b98faf308#ustypes-disconnect
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public PlatformResponseHolder<Document> DisconnectFromParent(string documentId, string parentId)
        {
            // The relation name and direction sit in the query string, so the body only needs the
            // ids and the update actions.
            RestRequest request = new RestRequest(
                GetApiUrl("/resources/v1/modeler/documents?parentRelName=SpecificationDocument&parentDirection=from"), Method.Post);
            Document body = new Document();
            // The document entry is sent with action NONE and no data elements, so only its parent
            // link changes: the nested parent entry carries DISCONNECT for the given parentId.
            body.Data.Add(
                new Data
                {
                    Id = documentId,
                    UpdateAction = "NONE",
                    RelatedData = new RelatedData
                    {
                        Parents = new List<Data>
                        {
                            new Data
                            {
                                Id = parentId,
                                UpdateAction = "DISCONNECT"
                            }
                        }
                    }
                }
            );
            request.AddJsonBody(body);
            return ExecuteRequest<Document>(request, "disconnect object from the parent");
        }

        public PlatformResponseHolder<Document> StoreAssociateDocument(string parentId, string filePath, string documentPhId = null, bool createANewRevision = false, string title = null)
        {
            // File.Exists also returns false for a null or empty path, so a missing path is
            // reported here before any ticket is requested.
            if (!System.IO.File.Exists(filePath))
            {
                return new PlatformResponseHolder<Document>
                {
                    DebugErrorMessage = $"File not found {filePath}"
                };
            }

            // Dispatch: with no existing document id a new document is created; with an id and
            // createANewRevision false the same document gets a new file version; with an id and
            // the flag true a new revision is made and the parent is moved onto it.
            if (string.IsNullOrEmpty(documentPhId))
            {
                return StoreNewAssociatedDocument(parentId, filePath, title);
            }
            if (!string.IsNullOrEmpty(documentPhId) && !createANewRevision)
            {
                return StoreCreateNewVersionAssociatedDocument(parentId, filePath, documentPhId, title);
            }
            if (!string.IsNullOrEmpty(documentPhId) && createANewRevision)
            {
                return StoreCreateNewRevisionAssociatedDocument(parentId, filePath, documentPhId, title);
            }
            return new PlatformResponseHolder<Document>
            {
                DebugErrorMessage = $"Not managed case, you should not see that. Have fun :D"
            };
        }


        /// <summary>
        /// Creates a brand-new document that holds the uploaded file and is linked to parentId in
        /// the same POST, through the parent fields in its data elements.
        /// </summary>
        private PlatformResponseHolder<Document> StoreNewAssociatedDocument(string parentId, string filePath, string title = null)
        {

            // An empty receipt means the ticket request or the upload failed, so no document is
            // created.
            PlatformResponseHolder<string> checkinTicket = SendFileToFCS(filePath);
            if (string.IsNullOrEmpty(checkinTicket.FormattedPlatformResponse))
            {
                // PartialClone is called on a new Document-typed holder with the string-typed
                // ticket holder, because the ticket result cannot be returned as it is.
                PlatformResponseHolder<Document> failedResult = new PlatformResponseHolder<Document>();
                failedResult.PartialClone(checkinTicket);
                return failedResult;
            }

            Document body = new Document();
            // The title falls back to the file name without extension, so "C:\docs\spec.pdf"
            // becomes "spec"; the file entry below keeps the extension and is titled "spec.pdf".
            Data data = new Data
            {
                DataElements = new DataElements
                {
                    Title = string.IsNullOrEmpty(title) ? Path.GetFileNameWithoutExtension(filePath) : title,
                    Description = "Generic description",
                    Comments = "Generic comment",
                    Receipt = checkinTicket.FormattedPlatformResponse,
                    ParentDirection = "from",
                    ParentId = parentId,
                    ParentRelName = "SpecificationDocument"
                },
                RelatedData = new RelatedData
                {
                    Files = new List<File>
                    {
                        new File
                        {
                            // CREATE adds a new file record to the document; the receipt in the
                            // data elements ties that record to the content just uploaded.
                            UpdateAction = "CREATE",
                            DataElements = new FileDataElements
                            {
                                Title = Path.GetFileName(StringHelper.RemoveSpaceAtBeginingAndAtEndFilename(filePath))
                            }
                        }
                    }
                }
            };
            body.Data.Add(data);

            // POST on the collection creates the document; ExecuteRequest maps the reply to a
            // Document.
            RestRequest request = new RestRequest(GetApiUrl($"/resources/v1/modeler/documents"), Method.Post);
            request.AddJsonBody(body);
            return ExecuteRequest<Document>(request, "Create a document");
        }


        /// <summary>
        /// Adds a new version of the file to an existing document: upload first, then read the
        /// document to find the file record to revise, then PUT the update.
        /// </summary>
        private PlatformResponseHolder<Document> StoreCreateNewVersionAssociatedDocument(string parentId, string filePath, string documentPhId, string title = null)
        {

            PlatformResponseHolder<string> checkinTicket = SendFileToFCS(filePath);
            if (string.IsNullOrEmpty(checkinTicket.FormattedPlatformResponse))
            {
                PlatformResponseHolder<Document> failedResult = new PlatformResponseHolder<Document>();
                failedResult.PartialClone(checkinTicket);
                return failedResult;
            }
            Document body = new Document();
            // The existing document is read after the upload, because the REVISE entry needs the
            // id of the file already attached to it.
            PlatformResponseHolder<Document> originalDocument = GetDocumentById(documentPhId);
            // A null response means the fetch failed, and its holder is returned unchanged so the
            // caller sees that error and not a Document update.
            if (originalDocument.FormattedPlatformResponse == null)
            {
                // ERROR WE COULD NOT GET THE ORGINAL DOCUMENT BACK
                return originalDocument;
            }
            
            Data data = new Data
            {
                // PH
                Id = documentPhId,
                DataElements = new DataElements
                {
                    Title = string.IsNullOrEmpty(title) ? Path.GetFileNameWithoutExtension(filePath) : title,
                    Description = "Generic description",
                    Comments = "Generic comment",
                    Receipt = checkinTicket.FormattedPlatformResponse,
                    ParentDirection = "from",
                    ParentId = parentId,
                    ParentRelName = "SpecificationDocument"
                },
                RelatedData = new RelatedData
                {
                    Files = new List<File>
                    {
                        new File
                        {
                            // REVISE together with the id of the first file on the first returned
                            // document entry makes the upload a new version of that file rather
                            // than an extra file.
                            UpdateAction = "REVISE"
                            // Id that we need for upload
                            , Id = originalDocument.FormattedPlatformResponse?.Data.GetOrNull(0)?.RelatedData?.Files.GetOrNull(0)?.Id,
                            DataElements = new FileDataElements
                            {
                                Title = Path.GetFileName(StringHelper.RemoveSpaceAtBeginingAndAtEndFilename(filePath))
                            }
                        }
                    }
                }
            };
            body.Data.Add(data);

            // The {docId} placeholder in the path is filled by AddUrlSegment on the next line.
            RestRequest request = new RestRequest(GetApiUrl("/resources/v1/modeler/documents/{docId}"), Method.Put);
            request.AddUrlSegment("docId",documentPhId);
            request.AddJsonBody(body);
            return ExecuteRequest<Document>(request, "Update a document (new version)");
        }



        /// <summary>
        /// Creates a new revision of the document, fills it with the uploaded file and moves the
        /// parent link from the old revision to the new one; the first failing step ends the method
        /// and returns that step's holder.
        /// </summary>
        private PlatformResponseHolder<Document> StoreCreateNewRevisionAssociatedDocument(string parentId, string filePath, string documentPhId, string title = null)
        {

            // 1: get the upload url
            PlatformResponseHolder<string> checkinTicket = SendFileToFCS(filePath);
            // As in the other store paths, an empty receipt stops the flow before any lifecycle
            // object is created.
            if (string.IsNullOrEmpty(checkinTicket.FormattedPlatformResponse))
            {
                PlatformResponseHolder<Document> failedResult = new PlatformResponseHolder<Document>();
                failedResult.PartialClone(checkinTicket);
                return failedResult;
            }

            // 2: create a new revision
            PlatformResponseHolder<LifeCycleResult> createNewRevisionResult = CreateDocumentRevision(documentPhId);
            // Of the lifecycle results, the one derived from documentPhId is taken as the new
            // revision; if the response is null or no entry matches, revision stays null and the
            // check below fails.
            ResultEntry revision = createNewRevisionResult.FormattedPlatformResponse
                ?.Results
                .FirstOrDefault(o => o.DerivedFrom == documentPhId);
            // A missing id stops the flow, and the lifecycle holder's details are copied into a
            // Document-typed holder.
            if (string.IsNullOrEmpty(revision?.Id))
            {
                PlatformResponseHolder<Document> failedRevisionResult = new PlatformResponseHolder<Document>();
                failedRevisionResult.PartialClone(createNewRevisionResult);
                return failedRevisionResult;
            }
            // From here on newDocPhId names the revision, while documentPhId still names the old
            // one that is detached in step 4.
            string newDocPhId = revision.Id;

            // 3: edit new revision with the specification file
            RestRequest request = new RestRequest(GetApiUrl("/resources/v1/modeler/documents/{docId}"), Method.Put);
            // The request targets the new revision, not the document the caller passed in.
            request.AddUrlSegment("docId", newDocPhId);

            // The new revision is read to get the id of the file record it carries, which the
            // REVISE entry below replaces with the uploaded content.
            PlatformResponseHolder<Document> newDocument = GetDocumentById(newDocPhId);
            if (newDocument.FormattedPlatformResponse == null)
            {
                // ERROR WE COULD NOT GET THE ORGINAL DOCUMENT BACK
                return newDocument;
            }

            // The body matches the version path except that Id and the revised file id come from
            // the new revision.
            Document body = new Document();
            Data data = new Data
            {
                // PH
                Id = newDocPhId,
                DataElements = new DataElements
                {
                    Title = string.IsNullOrEmpty(title) ? Path.GetFileNameWithoutExtension(filePath) : title,
                    Description = "Generic description",
                    Comments = "Generic comment",
                    Receipt = checkinTicket.FormattedPlatformResponse,
                    ParentDirection = "from",
                    ParentId = parentId,
                    ParentRelName = "SpecificationDocument"
                },
                RelatedData = new RelatedData
                {
                    Files = new List<File>
                    {
                        new File
                        {
                            // REVISE targets the file id read from the new revision, so the
                            // revision's file is replaced rather than a second file being added.
                            UpdateAction = "REVISE"
                            // Id that we need for upload
                            , Id = newDocument.FormattedPlatformResponse?.Data.GetOrNull(0)?.RelatedData?.Files.GetOrNull(0)?.Id,
                            DataElements = new FileDataElements
                            {
                                Title = Path.GetFileName(StringHelper.RemoveSpaceAtBeginingAndAtEndFilename(filePath))
                            }
                        }
                    }
                }
            };
            body.Data.Add(data);

            request.AddJsonBody(body);
            // This result is kept as the method's return value, so callers receive the updated
            // revision and not the reply of the later relink call.
            PlatformResponseHolder<Document> updateResult =  ExecuteRequest<Document>(request, "Update a new revised document");
            // If the update fails the relink is skipped, and the old revision stays attached to
            // the parent.
            if (updateResult.FormattedPlatformResponse == null)
            {
                return updateResult;
            }


            // 4: Connect from the task to the new revision
            // Plus, disconnect the parent from the old version
            request = new RestRequest(
                GetApiUrl("/resources/v1/modeler/documents?parentRelName=SpecificationDocument&parentDirection=from"), Method.Post);
            // One POST carries two entries, CONNECT on the new revision and DISCONNECT on the old
            // one, so the parent moves in a single request.
            body = new Document();
            // The new revision, with action NONE on the document itself, gets parentId linked
            // through the relation named in the query string.
            body.Data.Add(
                new Data
                {
                    Id = newDocPhId,
                    UpdateAction = "NONE",
                    RelatedData = new RelatedData
                    {
                        Parents = new List<Data>
                        {
                            new Data
                            {
                                Id = parentId,
                                UpdateAction = "CONNECT"
                            }
                        }
                    }
                }
            );
            // The old revision is detached from the same parent.
            body.Data.Add(
                new Data
                {
                    Id = documentPhId,
                    UpdateAction = "NONE",
                    RelatedData = new RelatedData
                    {
                        Parents = new List<Data>
                        {
                            new Data
                            {
                                Id = parentId,
                                UpdateAction = "DISCONNECT"
                            }
                        }
                    }
                }
            );
            // The relink reply is only checked for failure; on success the earlier update result
            // is returned.
            request.AddJsonBody(body);
            PlatformResponseHolder<Document> relinkResult = ExecuteRequest<Document>(request, "Connect and disconnect object to the new revision");
            if (relinkResult.FormattedPlatformResponse == null)
            {
                // A failed relink is returned even though the new revision has already been
                // created and updated.
                return relinkResult;
            }

            // 5: return the edit revision
            return updateResult;
        }


        /// <summary>
        /// https://help.3ds.com/2026x/English/DS_Erp3DxperienceWoridServices?id=6b8e40cb-5759-4726-98ce-06c999ba110d#fcs-ticket-generation-documents-1-_keyword_
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="documentPhId"></param>
        /// <returns></returns>
        private PlatformResponseHolder<string> SendFileToFCS(string filePath, string documentPhId = null)
        {
            // With no document id the ticket is requested on the generic files path; with an id it
            // is requested on that document's own files path.
            RestRequest request;
            if (string.IsNullOrEmpty(documentPhId))
            {
                request = new RestRequest(GetApiUrl("/resources/v1/modeler/documents/files/CheckinTicket"), Method.Put);
            }
            else
            {
                request = new RestRequest(GetApiUrl("/resources/v1/modeler/documents/{docId}/files/CheckinTicket"), Method.Put);
                request.AddUrlSegment("docId", documentPhId);
            }
            // The holder starts with a null response, so every early return below reads as a
            // failure to callers that test it for empty.
            PlatformResponseHolder<string> returnedValue = new PlatformResponseHolder<string>
            {
                FormattedPlatformResponse = null
            };
            // This request goes through HttpApiClientFollow and not ExecuteRequest, so the
            // security context, token extraction and logging are applied here by hand.
            AddSecurityContext(request);
            returnedValue.RawHttpResponse = HttpApiClientFollow.Execute(request);
            // Token extraction and logging run on every response, failed ones included, before the
            // status check.
            ExtractCSRFTokenFromResponse(returnedValue.RawHttpResponse);
            LogQuery(request, returnedValue.RawHttpResponse, string.IsNullOrEmpty(documentPhId)?"Get a FCS checking ticket to create new file":
               "Get a FCS checking ticket to update already existing file");
            // A non-success status stops here with the raw response kept for inspection.
            if (!returnedValue.RawHttpResponse.IsSuccessful)
            {
                returnedValue.DebugErrorMessage = "Cannot get FCS checking ticket";
                return returnedValue;
            }
            // The reply is read as a JsonNode tree because only a few nested fields are needed.
            System.Text.Json.Nodes.JsonNode body = System.Text.Json.Nodes.JsonNode.Parse(returnedValue.RawHttpResponse.Content);

            // A "success" field that is present and false stops the flow; when the field is
            // absent, parsing carries on.
            if (body.GetOrNull("success") is { } successToken && !JsonSerializer.Deserialize<bool>(successToken))
            {
                returnedValue.DebugErrorMessage = "Cannot find 'success' value in response";
                return returnedValue;
            }
            // The ticket values come from the node at data[0].dataelements; if that path does not
            // resolve, the method falls through to the error below.
            if (body.GetOrNull(new List<object> { "data", 0, "dataelements" }) is { } specifications)
            {
                // The single ticket is wrapped in a list for FcsTicket.
                FcsTicket fcsTicket = new FcsTicket
                {
                    Url = specifications.GetOrNull("ticketURL")?.ToString(),
                    ParameterName = specifications.GetOrNull("ticketparamname")?.ToString(),
                    Tickets = new List<string> { specifications.GetOrNull("ticket")?.ToString() }
                };


                // All three of URL, parameter name and ticket are required to post the file, so
                // any empty one ends the call with an error.
                if (string.IsNullOrEmpty(fcsTicket.Url) || string.IsNullOrEmpty(fcsTicket.ParameterName) || string.IsNullOrEmpty(fcsTicket.Tickets?.FirstOrDefault()))
                {
                    returnedValue.DebugErrorMessage = "Cannot find 'ticketURL', 'ticketparamname' or 'ticket' value in response";
                    return returnedValue;
                }
                // The upload result is returned as it is; the store methods use its
                // FormattedPlatformResponse as the document receipt and treat an empty value as
                // failure.
                return ExecuteMultipartRequestForStoreInFCS(httpClientHandler, filePath, fcsTicket, request);
            }
            // Reached only when the success check passed but data[0].dataelements was missing.
            returnedValue.DebugErrorMessage = "Cannot find 'dataelements' value in response";
            return returnedValue;
        }
    }
}
