/*
 * Adds a CSRF token request, returned as a string, to the base web service client contract.
 */
using GalteTix.Models;
using NLog;
using RestSharp;

namespace GalteTix.Controllers.Swym
{
    public interface IAbstractSwymWebServiceClient : IAbstractWebServiceClient
    {
        PlatformResponseHolder<string> GetCSRFToken();
    }
}
