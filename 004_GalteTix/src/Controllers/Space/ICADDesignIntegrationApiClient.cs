/*
 * Declares the CAD design integration operations: creating, reading, searching, updating,
 * downloading and deleting CAD files on the platform, and linking or unlinking them with each
 * other and with engineering items. Every method takes a CadObjectType nested in
 * CADDesignIntegrationApiClient to pick the kind of CAD object, and the file-to-file link calls
 * also take a CadObjectTypeDestination. Results come back in a PlatformResponseHolder typed to the
 * raw API result, a Member, a bool, or a string for the two downloads.
 */
using System.Collections.Generic;
using GalteTix.Models;
using GalteTix.Models.HTTP.CadDesignIntegration;
using GalteTix.Tools;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface ICADDesignIntegrationApiClient : IAbstract3DSpaceWebServiceClient
    {
        /// <summary>
        /// Joins an origin object to a destination object under the given link name;
        /// RemoveLinkXCadFile below takes the same five arguments.
        /// </summary>
        PlatformResponseHolder<CadDesignIntegrationApiResult> CreateLinkXCadFile(
            string nameOfLink,
            CADDesignIntegrationApiClient.CadObjectType cadObjectTypeOrigin,
            string platformIdOrigin,
            CADDesignIntegrationApiClient.CadObjectTypeDestination cadObjectTypeDestination,
            string platformIdDestination);

        PlatformResponseHolder<CadDesignIntegrationApiResult> RemoveLinkXCadFile(
            string nameOfLink,
            CADDesignIntegrationApiClient.CadObjectType cadObjectTypeOrigin,
            string platformIdOrigin,
            CADDesignIntegrationApiClient.CadObjectTypeDestination cadObjectTypeDestination,
            string platformIdDestination);

        /// <summary>
        /// Linking and unlinking an engineering item each have two overloads: this one takes the
        /// link type as a raw string, the next as a CadLinkType enum whose EnumMember attributes
        /// carry string values.
        /// </summary>
        PlatformResponseHolder<bool> LinkEngineeringItemWithXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string platformId,
            string engineeringItemId,
            string cadLinkType);

        PlatformResponseHolder<bool> LinkEngineeringItemWithXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string platformId,
            string engineeringItemId,
            CadLinkType cadLinkType);

        PlatformResponseHolder<bool> RemoveLinkEngineeringItemWithXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string platformId,
            string engineeringItemId,
            string cadLinkType);

        PlatformResponseHolder<bool> RemoveLinkEngineeringItemWithXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string platformId,
            string engineeringItemId,
            CadLinkType cadLinkType);

        PlatformResponseHolder<CadDesignIntegrationApiResult> AttachToXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            AttachRequest attachRequest,
            string platformId);

        PlatformResponseHolder<CadDesignIntegrationApiResult> DetachFromXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            AttachRequest attachRequest,
            string platformId);

        /// <summary>
        /// Takes a local file path rather than request objects and returns a DsxcadAuthoringFile
        /// instead of the raw API result.
        /// </summary>
        PlatformResponseHolder<DsxcadAuthoringFile> CreateFileStructureInPlatform(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string filePath);

        PlatformResponseHolder<CadDesignIntegrationApiResult> CreateXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            List<CreateOrUpdateNonPsRepresentationRequest> itemsToCreate);

        /// <summary>
        /// ceStamp is optional and defaults to null.
        /// </summary>
        PlatformResponseHolder<CadDesignIntegrationApiResult> UpdateMetadataXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string idToUpdate,
            string title,
            string description,
            string ceStamp = null);

        /// <summary>
        /// Two UpdateXCadFile overloads: this one takes an Attributes object for an existing id,
        /// the next takes a local file path and an existing tewzip id and returns a Member.
        /// </summary>
        PlatformResponseHolder<CadDesignIntegrationApiResult> UpdateXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            Attributes attributeToUpdate,
            string idToUpdate);

        PlatformResponseHolder<Member> UpdateXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string filePath,
            string description,
            string existingTewzipId,
            string ceStamp = null,
            string title = null);

        /// <summary>
        /// One id here, a list of ids in GetXCadFilesById; both return the raw API result.
        /// </summary>
        PlatformResponseHolder<CadDesignIntegrationApiResult> GetXCadFileById(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string id);

        PlatformResponseHolder<CadDesignIntegrationApiResult> GetXCadFilesById(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            List<string> ids);

        /// <summary>
        /// Returns a Member like the file-path UpdateXCadFile; weakType and cadOrigin are required
        /// here, while title defaults to null.
        /// </summary>
        PlatformResponseHolder<Member> StoreNewXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string filePath,
            string description,
            string weakType,
            string cadOrigin,
            string title = null);

        /// <summary>
        /// Both download calls take an output folder path and return a string; this one is keyed by
        /// a tewzip id, the next by the id of the object to download.
        /// </summary>
        PlatformResponseHolder<string> DownloadXCadFile(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string tewzipId,
            string outputFolderPath);

        PlatformResponseHolder<string> DownloadFileFromFCS(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string objectIdToDownload,
            string outputFolderPath);

        /// <summary>
        /// A bare call passes "*" as the search text with top 50 and skip 0.
        /// </summary>
        PlatformResponseHolder<CadDesignIntegrationApiResult> Search(
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string textSearch = "*",
            int top = 50,
            int skip = 0);

        /// <summary>
        /// Returns only a bool, unlike the create and update calls.
        /// </summary>
        PlatformResponseHolder<bool> DeleteXCadFile(CADDesignIntegrationApiClient.CadObjectType cadObjectType, string platformId);
    }
}
