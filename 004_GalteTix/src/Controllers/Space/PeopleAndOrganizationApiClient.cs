/*
 * Wraps the platform's person REST endpoints: reading the current user or a named user, reading
 * the preferred security context, and setting the security context. Each method builds a
 * RestRequest from GetApiUrl and hands it to the inherited ExecuteRequest, which returns a
 * PlatformResponseHolder. Empty string arguments return a holder carrying only DebugErrorMessage,
 * and no request is sent. GetUser replaces the inherited SecurityContext for one request and
 * restores it afterwards.
 */
using RestSharp;
using GalteTix.Models;
using GalteTix.Models.HTTP.PeopleAndOrganization;

namespace GalteTix.Controllers.Space
{
    using System;



    /// <summary>PeopleAndOrganizationApiClient Class.</summary>
    public class PeopleAndOrganizationApiClient : Abstract3DSpaceWebServiceClient, IPeopleAndOrganizationApiClient
    {
        /// <summary>peopleAndOrganizationApiClient.</summary>
        /// <param name="platformConnectionInfo">platformconnectioninfo.</param>
        internal PeopleAndOrganizationApiClient(PlatformConnectionInfo platformConnectionInfo)
            : base(platformConnectionInfo, "")
        {
        }
        /// <summary>Get current user.</summary>
        public PlatformResponseHolder<User> GetCurrentUser()
        {
            var restRequest = new RestRequest(GetApiUrl("/resources/modeler/pno/person"), Method.Get);
            // Each AddQueryParameter call with the same select name adds its own query entry, one
            // per requested person attribute; current=true targets the signed-in user instead of
            // an id in the path.
            restRequest.AddQueryParameter("current", "true")
                .AddQueryParameter("select","firstname")
                .AddQueryParameter("select", "lastname")
                .AddQueryParameter("select", "email")
                .AddQueryParameter("select", "address")
                .AddQueryParameter("select", "phone")
                .AddQueryParameter("select", "isactive")
                .AddQueryParameter("select", "company")
                .AddQueryParameter("select", "collabspaces")
                .AddQueryParameter("select", "preferredcredentials");
            return ExecuteRequest<User>(restRequest, "Get information of current user");
        }
        /// <summary>Get a user.</summary>
        /// <param name="usernameOrUserId">the username or the id of the user we want to get.</param>
        /// <returns>a user.</returns>
        public PlatformResponseHolder<User> GetUser(string usernameOrUserId, string localSecurityContext)
        {
            // Both values are required; an empty one yields a holder with only DebugErrorMessage
            // set, and no request is sent.
            if (String.IsNullOrEmpty(usernameOrUserId) || String.IsNullOrEmpty(localSecurityContext))
            {
                return new PlatformResponseHolder<User>()
                {
                    DebugErrorMessage = $"{nameof(usernameOrUserId)} or {nameof(localSecurityContext)} is null or empty"
                };
            }

            // Swap SecurityContext to localSecurityContext and restore it after the request
            var securityContextBackup = SecurityContext;
            try
            {
                // The request is built and sent while SecurityContext holds the caller's context.
                // The finally block puts the previous value back even if ExecuteRequest throws, so
                // later calls on this client use the original context.
                SecurityContext = localSecurityContext;

                var restRequest = new RestRequest(GetApiUrl("/resources/modeler/pno/person/" + usernameOrUserId), Method.Get);
                
                restRequest.AddQueryParameter("select", "firstname")
                    .AddQueryParameter("select", "lastname")
                    .AddQueryParameter("select", "email")
                    .AddQueryParameter("select", "address")
                    .AddQueryParameter("select", "phone")
                    .AddQueryParameter("select", "isactive")
                    .AddQueryParameter("select", "company")
                    .AddQueryParameter("select", "collabspaces")
                    .AddQueryParameter("select", "preferredcredentials");
                return ExecuteRequest<User>(restRequest, "Get information of a user");
            }
            finally
            {
                SecurityContext = securityContextBackup;
            }
        }

        /// <summary>Get preferred security context.</summary>
        /// <returns>the preferred security context.</returns>
        public PlatformResponseHolder<string> GetPreferedSecurityContext()
        {
            var restRequest = new RestRequest(GetApiUrl("/resources/modeler/pno/person"), Method.Get);
            restRequest.AddQueryParameter("current", "true")
                .AddQueryParameter("select", "preferredcredentials");
            // Starts with no context, and it stays null whenever the early return below is taken.
            var holder = new PlatformResponseHolder<string>()
            {
                FormattedPlatformResponse = null
            };

            var responseInfo = ExecuteRequest<User>(restRequest, "Get user prefered security context");
            // PartialClone runs before the checks, so whatever it copies from the User response
            // also reaches the caller on the early-return path.
            holder.PartialClone(responseInfo);

            // A failed call, or a user without complete preferred credentials, gives no context.
            if (responseInfo?.FormattedPlatformResponse?.Preferredcredentials?.Role is null
                || responseInfo.FormattedPlatformResponse.Preferredcredentials.Organization is null
                || responseInfo.FormattedPlatformResponse.Preferredcredentials.Collabspace is null)
            {
                return holder;
            }

            // Joins the three names with dots; for example, role R1, organization O1 and
            // collabspace S1 give R1.O1.S1. The null-forgiving operators rely on the checks above.
            holder.FormattedPlatformResponse = responseInfo.FormattedPlatformResponse.Preferredcredentials!.Role!.Name +
                                                "." +
                                                responseInfo.FormattedPlatformResponse.Preferredcredentials.Organization!.Name +
                                                "." +
                                                responseInfo.FormattedPlatformResponse.Preferredcredentials.Collabspace!.Name;
            return holder;
        }

        /// <summary>Set preferred security context.</summary>
        /// <param name="role">role.</param>
        /// <param name="organization">organization.</param>
        /// <param name="collaborativeSpace">collaborativeSpace.</param>
        /// <returns>Does the operation succeed.</returns>
        public PlatformResponseHolder<SetSecurityContextResponse> SetSecurityContext(string role, string organization, string collaborativeSpace)
        {
            // All three parts are required; any empty one returns a holder with only
            // DebugErrorMessage set, and no request is sent.
            if (String.IsNullOrEmpty(collaborativeSpace) || String.IsNullOrEmpty(organization) || String.IsNullOrEmpty(role))
            {
                return new PlatformResponseHolder<SetSecurityContextResponse>()
                {
                    DebugErrorMessage = "One parameter is null or empty"
                };
            }

            var restRequest = new RestRequest(GetApiUrl("/resources/pno/person/setsecuritycontext"), Method.Post);
            // Uses the same dotted role.organization.collabspace order as
            // GetPreferedSecurityContext, prefixed with ctx::, for example ctx::R1.O1.S1, and
            // sends it as a query parameter of the POST.
            restRequest.AddQueryParameter("SecurityContext", "ctx::" + role + "." + organization + "." + collaborativeSpace);

            return ExecuteRequest<SetSecurityContextResponse>(restRequest, "set user security context");
        }
    }
}
