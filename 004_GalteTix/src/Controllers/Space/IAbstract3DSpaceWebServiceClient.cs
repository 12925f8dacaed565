/*
 * Adds a settable security context and two string-returning calls to the shared web service client
 * contract.
 */
namespace GalteTix.Controllers.Space
{
    public interface IAbstract3DSpaceWebServiceClient : IAbstractWebServiceClient
    {
        public string SecurityContext { get; set; }

        public Models.PlatformResponseHolder<string> Get3DSpaceLoginTicket();

        public Models.PlatformResponseHolder<string> GetCSRFToken();
    }
}
