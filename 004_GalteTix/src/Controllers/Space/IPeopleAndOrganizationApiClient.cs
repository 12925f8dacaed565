/*
 * Declares the people and organization calls: reading the current user or a named user within a
 * security context, reading the preferred security context, and setting one from a role,
 * organization and collaborative space.
 */
using GalteTix.Models;
using GalteTix.Models.HTTP.PeopleAndOrganization;
using GalteTix.Tools;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface IPeopleAndOrganizationApiClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<User> GetCurrentUser();

        PlatformResponseHolder<User> GetUser(string usernameOrUserId, string localSecurityContext);

        PlatformResponseHolder<string> GetPreferedSecurityContext();

        PlatformResponseHolder<SetSecurityContextResponse> SetSecurityContext(
            string role,
            string organization,
            string collaborativeSpace
        );
    }
}
