using GalteTix.Models;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalteTix.Controllers.Swym
{
    /// <summary>
    /// Class permettant de traiter les AbstractSwymWebServiceClient
    /// </summary>
    public abstract class AbstractSwymWebServiceClient : AbstractWebServiceClient, IAbstractSwymWebServiceClient
    {
        public AbstractSwymWebServiceClient(PlatformConnectionInfo platformConnectionInfo) : 
            base(platformConnectionInfo, PlatformService.Swym)
        {
        }


        /// <summary>
        /// Avant traitement d'une requete, on va appeler le service d'authentification SWYM pour avoir un context
        /// </summary>
        protected override bool BeforeExecutingRequest(RestRequest request, bool authenticated = true)
        {
            // The base checks run first; if they fail, no token is fetched and the tenant is not
            // added.
            if (!base.BeforeExecutingRequest(request, authenticated))
                return false;

            //Get token CSRF
            if (!AddCSRFTokenToRequest(request))
                return false;

            //Add tenant parameter
            request.AddQueryParameter("tenant", CurrentPlatformTenantName);

            // Each request to the social service costs one extra call, because a fresh CSRF token
            // is fetched every time rather than kept.
            return true;
        }

        /// <summary>
        /// Get CSRF Token from SWYM
        /// </summary>
        public PlatformResponseHolder<string> GetCSRFToken()
        {
            // The holder starts with a null token, so every early return or exception leaves
            // callers seeing null.
            PlatformResponseHolder<string> msgPlateformRsp = new PlatformResponseHolder<string>()
            {
                FormattedPlatformResponse = null
            };

            try
            {
                RestRequest restRequest = new RestRequest(GetApiUrl("/api/index/tk"), Method.Get);

                // When HttpApiClientFollow is null the raw response stays null and the check below
                // returns the empty holder.
                msgPlateformRsp.RawHttpResponse = HttpApiClientFollow?.Get(restRequest);

                LogQuery(restRequest, msgPlateformRsp.RawHttpResponse, "Get a CSRF token 3Dswym");

                if (msgPlateformRsp.RawHttpResponse == null || !msgPlateformRsp.RawHttpResponse.IsSuccessful)
                    return msgPlateformRsp;

                // A body that is not JSON throws here and is caught below, so it never escapes to
                // the caller.
                var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(msgPlateformRsp.RawHttpResponse.Content);

                //Use helper in ProtectedGetter
                msgPlateformRsp.FormattedPlatformResponse = ProtectedGetter.GetOrNull(jsonNode, new List<object> { "result", "ServerToken" })?.ToString();

                return msgPlateformRsp;
            }
            catch (Exception exception)
            {
                // The exception is kept on the holder and not rethrown; callers must inspect
                // ExceptionDuringExec.
                msgPlateformRsp.ExceptionDuringExec = exception;
                return msgPlateformRsp;
            }
        }

        /// <summary>
        /// Ajout du header CSRF à la requete
        /// </summary>
        protected bool AddCSRFTokenToRequest(RestRequest restRequest)
        {
            //Get token CSRF
            PlatformResponseHolder<string> responseToken = GetCSRFToken();
            // A null or empty token blocks the request entirely rather than sending it without the
            // header.
            if (string.IsNullOrEmpty(responseToken.FormattedPlatformResponse))
                return false;

            //Ajout du header d'authentification platforme
            restRequest.AddHeader("X-DS-SWYM-CSRFTOKEN", responseToken.FormattedPlatformResponse);
            return true;
        }
    }
}
