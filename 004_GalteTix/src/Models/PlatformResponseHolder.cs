/*
 * Extends the web service holder with the raw XML query and reply, so a result can come either
 * from an HTTP call or from an XML exchange. GetInteractionType tells which path produced the
 * result. IsDisconnected reads the HTTP status and the final URL to detect that the session was
 * sent back to login.
 */
using System.Net;
using RestSharp;

namespace GalteTix.Models
{
    public class PlatformResponseHolder<T> : WebServiceResponseHolder<T>
    {
        public string RawXmlQuery { get; internal set; }
        public string RawXmlResponse { get; internal set; }

        internal PlatformResponseHolder()
        {
        }

        public virtual InteractionType GetInteractionType()
        {
            // With no HTTP response, a non-empty XML query means IEF; with neither, the result is
            // UNKNOWN.
            if (this.RawHttpResponse == null)
            {
                return string.IsNullOrEmpty(this.RawXmlQuery) ? InteractionType.UNKNOWN : InteractionType.IEF;
            }
            return InteractionType.HTTP;
        }

        public virtual bool? IsDisconnected()
        {
            // Null means the answer is unknown, not that the session is still alive.
            if (this.RawHttpResponse == null ||
                this.RawHttpResponse.ResponseUri == null)
            {
                return null;
            }

            switch (this.RawHttpResponse.StatusCode)
            {
                // Precise redirection by the 3ds platform
                case HttpStatusCode.Unauthorized:
                    // A 401 from setsecuritycontext does not count on its own. It falls through to
                    // the login redirect check below.
                    if (this.RawHttpResponse.ResponseUri.LocalPath.Contains("/resources/pno/person/setsecuritycontext"))
                    {
                        break;
                    }
                    return true;

                // Precise redirection by the 3ds platform
                // redirect to CAS
                case HttpStatusCode.Forbidden:
                // CAS on redirection adding URL query Parameter
                case HttpStatusCode.ProxyAuthenticationRequired:
                    return true;
            }

            string calledUrl = RawHttpResponse.ResponseUri.LocalPath; // Url on which the response respond
            // Request.Resource must be an absolute URI here, because new Uri throws on a relative
            // string. A request to /x whose reply ends at /login gives true, while a request to
            // /login itself gives false.
            string requestQueried = new System.Uri(RawHttpResponse.Request.Resource).LocalPath;

            return calledUrl.EndsWith("/login") && !requestQueried.EndsWith("/login");
        }

        internal override void PartialClone<TU>(WebServiceResponseHolder<TU> toCopy)
        {
            if (toCopy == null) return;

            base.PartialClone(toCopy);

            if (toCopy is PlatformResponseHolder<TU> casted)
            {
                this.RawXmlResponse = casted.RawXmlResponse;
                this.RawXmlQuery = casted.RawXmlQuery;
            }
        }

    }
}
