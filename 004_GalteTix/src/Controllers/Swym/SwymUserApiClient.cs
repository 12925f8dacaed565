using GalteTix.Models;
using GalteTix.Models.HTTP.Swym;
using RestSharp;
using System.Linq;

namespace GalteTix.Controllers.Swym
{
    /// <summary>
    /// Traitement des webservices pour la partie User
    /// </summary>
    public class SwymUserApiClient : AbstractSwymWebServiceClient, ISwymUserApiClient
    {
        /// <summary>
        /// The member names are written into the picture URL as they stand, so renaming one changes
        /// the path requested.
        /// </summary>
        public enum PictureSize
        {
            umini,
            mini,
            normal,
        }

        internal SwymUserApiClient(PlatformConnectionInfo platformConnectionInfo)
            : base(platformConnectionInfo)
        {
        }

        /// <summary>
        /// Webservice permettant de récupérer les informations pour l'utilisateur courant sur SWYM
        /// </summary>
        public PlatformResponseHolder<SywmApiResult> GetCurrentUser()
        {
            RestRequest restRequest = new RestRequest(GetApiUrl("/api/user/getcurrent"));

            return ExecuteRequest<SywmApiResult>(restRequest, $"Get information of current user from swym", true);

        }

        /// <summary>
        /// Download a file. This one must be authenticated.
        /// </summary>
        public PlatformResponseHolder<bool> DownloadUserPicture(string userLogin, string outputFilePath, PictureSize pictureSize = PictureSize.normal)
        {
            // The size and login are already placed into the path here, so the AddUrlSegment calls
            // below have no placeholders left to fill.
            RestRequest restRequest = new RestRequest(GetApiUrl($"/api/user/getpicture/format/{pictureSize}/login/{userLogin}"));

            restRequest.AddHeader("Accept", "image/png");
            // These segment values are the same ones already written into the path.
            restRequest.AddUrlSegment("pictureSize", pictureSize.ToString());
            restRequest.AddUrlSegment("userLogin", userLogin);

            return DownloadFile(restRequest, outputFilePath, $"Download user picture");
        }


        /// <summary>
        /// Download a file of current user. This one must be authenticated.
        /// </summary>
        public PlatformResponseHolder<bool> DownloadCurrentUserPicture(string outputFilePath, PictureSize pictureSize = PictureSize.normal)
        {
            PlatformResponseHolder<SywmApiResult> currentUser = GetCurrentUser();

            //If can't find current user ?
            if (currentUser.FormattedPlatformResponse == null || currentUser.FormattedPlatformResponse?.Result?.Login == null)
            {
                var result = new PlatformResponseHolder<bool>();
                // Status and error details are copied from the user lookup so the caller sees why
                // no download happened, with false as the result.
                result.PartialClone(currentUser);
                result.FormattedPlatformResponse = false;
                return result;
            }

            return DownloadUserPicture(currentUser.FormattedPlatformResponse.Result.Login, outputFilePath, pictureSize);
        }
    }
}
