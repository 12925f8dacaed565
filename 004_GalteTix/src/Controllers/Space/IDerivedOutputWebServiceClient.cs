/*
 * Declares the derived output operations: reading one by physical id, creating one from a local
 * file for an object of a given CAD type, and replacing or deleting a single file inside an
 * existing derived output. DerivedOutputFormat chooses between STEP and THUMBNAIL.
 */
using GalteTix.Models;
using GalteTix.Models.HTTP.DerivedOutput;
using GalteTix.Tools;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface IDerivedOutputWebServiceClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<DerivedOutputApiResponse> GetDerivedOutputById(
            string phIdOfDerivedOutput
        );

        PlatformResponseHolder<DerivedOutputApiResponse> CreateDerivedOutput(
            string phIdOfObjectToAttach,
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            string filepath,
            DerivedOutputFormat format
        );

        /// <summary>
        /// Deletion needs both the derived output's physical id and the file's id, and returns only
        /// a bool.
        /// </summary>
        PlatformResponseHolder<bool> DeleteDerivedOutputFile(
          string phIdOfDerivedOutput,
          string idOfDerivedOutputFile
        );

        PlatformResponseHolder<DerivedOutputApiResponse> UpdateDerivedOutputFile(
            string phIdOfDerivedOutput,
            string idOfDerivedOutputFile,
            string filepath,
            CADDesignIntegrationApiClient.CadObjectType cadObjectType,
            DerivedOutputFormat format
        );
    }
}
