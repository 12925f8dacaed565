/*
 * Wraps the platform's derived-output REST modeler: it reads a derived output by ID, creates one
 * attached to a CAD object, deletes one of its files, or syncs new content into an existing file.
 * Create and update follow the same path. CreateDerivedOutputFile calls StoreFileInFcs, which
 * obtains a checkin ticket and uploads the local file with a multipart request. It then hashes the
 * file with MD5 and wraps the upload receipt in a DerivedOutputFile, which is posted as the only
 * entry of "derivedoutputfiles". Each step returns a PlatformResponseHolder, where a null or empty
 * FormattedPlatformResponse means the step failed, and PartialClone moves an earlier holder's
 * outcome into the holder type the caller expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using CADDesignIntegrationApiClient;
using GalteTix.Converters;
using GalteTix.Models;
using GalteTix.Models.HTTP.DerivedOutput;
using GalteTix.Models.HTTP.Space;
using RestSharp;

namespace GalteTix.Controllers.Space
{
    public class DerivedOutputWebServiceClient : Abstract3DSpaceWebServiceClient, IDerivedOutputWebServiceClient
    {
        public DerivedOutputWebServiceClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) : base(platformConnectionInfo, securityContext)
        {
        }

        public PlatformResponseHolder<DerivedOutputApiResponse> GetDerivedOutputById(string phIdOfDerivedOutput)
        {
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dsdo/dsdo:DerivedOutputs/" + phIdOfDerivedOutput), Method.Get);
            // The third argument asks RestSharp to URL-encode the value, since the mask name
            // contains a colon.
            request.AddQueryParameter("$mask", "dsmvdo:DerivedOutputsMask.AllDetails", true);
            return ExecuteRequest<DerivedOutputApiResponse>(request, "Get derived output by ID");
        }

        public PlatformResponseHolder<DerivedOutputApiResponse> CreateDerivedOutput(string phIdOfObjectToAttach, CadObjectType cadObjectType, string filepath, DerivedOutputFormat format)
        {
            // The file is uploaded before the derived output exists, so if the upload fails the
            // create request is never sent.
            var storeFilePlatformResponse = CreateDerivedOutputFile(phIdOfObjectToAttach, filepath, cadObjectType, format);
            if (storeFilePlatformResponse.FormattedPlatformResponse == null)
            {
                var platformResponse = new PlatformResponseHolder<DerivedOutputApiResponse>();
                platformResponse.PartialClone(storeFilePlatformResponse);
                // This is reset explicitly, so the caller sees a null result whatever PartialClone
                // carried over.
                platformResponse.FormattedPlatformResponse = null;
                return platformResponse;
            }

            // An ExpandoObject is used so that it can be cast to IDictionary when building the
            // body, which serialises it as a plain JSON object with exactly these property names.
            dynamic collectionToSend = new System.Dynamic.ExpandoObject();
            collectionToSend.referencedObject = new
            {
                objectId = phIdOfObjectToAttach,
                type = Enum.GetName(typeof(PlatformInternalCadObjectType), cadObjectType),
                application = "3DSpace",
                documentPath = $"resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{phIdOfObjectToAttach}",
            };
            // This holds exactly one file entry, built from the upload receipt, filename, format
            // and checksum.
            collectionToSend.derivedoutputfiles = new List<DerivedOutputFile> { storeFilePlatformResponse };

            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dsdo/dsdo:DerivedOutputs"), Method.Post);
            request.AddQueryParameter("$mask", "dsmvdo:DerivedOutputsMask.Detailsds", true);

            request.AddJsonBody((IDictionary<string, object>)collectionToSend,ContentType.Json);

            return ExecuteRequest<DerivedOutputApiResponse>(request, "Create derived output");
        }

        public PlatformResponseHolder<bool> DeleteDerivedOutputFile(string phIdOfDerivedOutput, string idOfDerivedOutputFile)
        {
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dsdo/dsdo:DerivedOutputs/" + phIdOfDerivedOutput + "/dsdo:DerivedOutputFiles/" + idOfDerivedOutputFile), Method.Delete);
            var platformResponse = ExecuteRequestRaw<bool>(request, "Delete derived output", retryOnUnauthorized: true);
            // The result is true only when an HTTP response exists and reports success; if no
            // response was received, the result is false.
            platformResponse.FormattedPlatformResponse = platformResponse.RawHttpResponse?.IsSuccessful ?? false;
            return platformResponse;
        }

        public PlatformResponseHolder<DerivedOutputApiResponse> UpdateDerivedOutputFile(string phIdOfDerivedOutput, string idOfDerivedOutputFile, string filepath, CadObjectType cadObjectType, DerivedOutputFormat format)
        {
            // Here the derived output's own ID, not a CAD object ID, is sent as the referenced
            // object when requesting the checkin ticket.
            var storeFilePlatformResponse = CreateDerivedOutputFile(phIdOfDerivedOutput, filepath, cadObjectType, format);
            if (storeFilePlatformResponse.FormattedPlatformResponse == null)
            {
                var platformResponse = new PlatformResponseHolder<DerivedOutputApiResponse>();
                platformResponse.PartialClone(storeFilePlatformResponse);
                return platformResponse;
            }

            var collectionToSend = new Dictionary<string, List<DerivedOutputFile>>
            {
                { "derivedoutputfiles", new List<DerivedOutputFile> { storeFilePlatformResponse } },
            };

            // The Sync endpoint targets one existing file of the derived output by its file ID,
            // and the body carries the freshly uploaded replacement.
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dsdo/dsdo:DerivedOutputs/" + phIdOfDerivedOutput + "/dsdo:DerivedOutputFiles/" + idOfDerivedOutputFile + "/Sync"), Method.Post);
            request.AddQueryParameter("$mask", "dsmvdo:DerivedOutputsMask.Detailsds", true);
            request.AddJsonBody(collectionToSend, ContentType.Json);

            return ExecuteRequest<DerivedOutputApiResponse>(request, "Update derived output");
        }

        /// <summary>
        /// Uploads the file, then builds the DerivedOutputFile description that create and update
        /// post. The holder's FormattedPlatformResponse stays empty unless both the upload and the
        /// hashing succeed.
        /// </summary>
        private PlatformResponseHolder<DerivedOutputFile> CreateDerivedOutputFile(string phIdOfObjectToAttach, string filePath, CadObjectType cadObjectType, DerivedOutputFormat format)
        {
            var storedFileResponse = StoreFileInFcs(phIdOfObjectToAttach, filePath, cadObjectType);

            var platformResponse = new PlatformResponseHolder<DerivedOutputFile>();
            platformResponse.PartialClone(storedFileResponse);

            // An empty receipt means the ticket request or the upload failed, and the holder
            // already carries that outcome.
            if (string.IsNullOrEmpty(storedFileResponse.FormattedPlatformResponse))
            {
                return platformResponse;
            }

            string md5Hash;
            try
            {
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(filePath))
                {
                    // The checksum is lowercase hex with no separators. For example, the bytes AB
                    // 01 become "AB-01", then "AB01", then "ab01", giving 32 characters for an MD5
                    // hash.
                    md5Hash = BitConverter.ToString(md5.ComputeHash(stream))
                        .Replace("-", "")
                        .ToLowerInvariant();
                }
            }
            catch (Exception ex)
            {
                // The exception is stored rather than thrown, so the caller gets a holder whose
                // FormattedPlatformResponse is still null.
                platformResponse.ExceptionDuringExec = ex;
                return platformResponse;
            }

            platformResponse.FormattedPlatformResponse = new DerivedOutputFile
            {
                Filename = Path.GetFileName(filePath.RemoveSpaceAtBeginingAndAtEndFilename()),
                Receipt = storedFileResponse,
                Format = Enum.GetName(typeof(DerivedOutputFormat), format),
                Checksum = md5Hash
            };
            return platformResponse;
        }

        /// <summary>
        /// Returns the upload receipt as a string. It is null or empty on a missing file, a failed
        /// ticket request, a missing ticket field or a failed upload.
        /// </summary>
        private PlatformResponseHolder<string> StoreFileInFcs(string phIdOfObjectToAttach, string filePath, CadObjectType cadObjectType)
        {
            var platformResponse = new PlatformResponseHolder<string> { FormattedPlatformResponse = null };
            // The local file is checked first, so no ticket is requested for a path that does not
            // exist.
            if (!File.Exists(filePath))
            {
                platformResponse.DebugErrorMessage = "File not found " + filePath;
                return platformResponse;
            }
            dynamic collectionToSend = new System.Dynamic.ExpandoObject();
            // The ticket is requested for one file, with the count sent as a JSON string.
            collectionToSend.fileCount = "1";
            collectionToSend.referencedObject = new
            {
                objectId = phIdOfObjectToAttach,
                documentPath = $"dsxcad:{cadObjectType}",
            };

            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dsdo/CheckinTicket"), Method.Post);
            request.AddJsonBody((IDictionary<string, object>)collectionToSend, ContentType.Json);

            platformResponse = ExecuteRequestRaw<string>(request, "Get a checking ticket for derived output object", retryOnUnauthorized: true);

            // A failed ticket request, or one that threw before any response, stops the upload.
            // The raw response, if any, stays in the holder for diagnosis.
            if (platformResponse.RawHttpResponse?.IsSuccessful != true)
            {
                platformResponse.DebugErrorMessage = "Cannot Get a checking ticket for derived output object";
                return platformResponse;
            }

            // The ticket URL and the ticket value are both read from the response's data, then
            // dataelements, node.
            var rootCheckinTicket = JsonNode.Parse(platformResponse.RawHttpResponse.Content);
            var fcsData = new FcsTicket
            {
                Url = ProtectedGetter.GetOrNull(rootCheckinTicket, "data", "dataelements", "ticketURL")?.ToString(),
                ParameterName = "__fcs__jobTicket",
                Tickets = new List<string> { ProtectedGetter.GetOrNull(rootCheckinTicket, "data", "dataelements", "ticket")?.ToString() }
            };

            // ParameterName is a constant set just above, so in practice this check fails only on
            // a missing URL or ticket.
            if (string.IsNullOrEmpty(fcsData.Url) ||
                string.IsNullOrEmpty(fcsData.ParameterName) ||
                string.IsNullOrEmpty(fcsData.Tickets.FirstOrDefault()))
            {
                platformResponse.DebugErrorMessage = "Did not find ticketURL, __fcs__jobTicket or ticket";
                return platformResponse;
            }

            // From here on, the returned holder comes from the multipart upload to the ticket URL,
            // not from the ticket request.
            return ExecuteMultipartRequestForStoreInFCS(httpClientHandler, filePath, fcsData, request);
        }
    }
}
