using RestSharp;

namespace GalteTix.Controllers.ECP
{
    public partial class EcpApiClient
    {
        /// <summary>
        /// Makes Dispose idempotent: later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <inheritdoc cref="IEcpApiClient.Dispose"/>
        public void Dispose()
        {
            // Ne changez pas ce code. Placez le code de nettoyage dans la méthode 'Dispose(bool disposing)'
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc cref="EcpApiClient.Dispose(bool)"/>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    httpClient?.Dispose(); //classe interne à RestSharp

                    httpClientFollow?.Dispose(); //classe interne à RestSharp

                    //Reusing these objetcs are necessary for the sock pooling functionnality. See the explaination over their definition.
                    httpClientHandler?.Dispose();
                    // The handlers of the current clients: a new pair is made each time the
                    // clients are rebuilt.
                    httpClientFollowHandler?.Dispose();
                }

                disposedValue = true;
            }
        }
    }
}
