/*
 * Declares the Swym user calls: reading the current user, and downloading the picture of a named
 * user or of the current user to an output file path, in a size that defaults to normal, each
 * returning a bool.
 */
using GalteTix.Models;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;
using GalteTix.Models.HTTP.Swym;

namespace GalteTix.Controllers.Swym
{
    public interface ISwymUserApiClient : IAbstractSwymWebServiceClient
    {
        PlatformResponseHolder<SywmApiResult> GetCurrentUser();

        PlatformResponseHolder<bool> DownloadUserPicture(string userLogin ,string outputFilePath , SwymUserApiClient.PictureSize pictureSize = SwymUserApiClient.PictureSize.normal);

        PlatformResponseHolder<bool> DownloadCurrentUserPicture(string outputFilePath, SwymUserApiClient.PictureSize pictureSize = SwymUserApiClient.PictureSize.normal);
    }
}
