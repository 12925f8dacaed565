using Microsoft.Extensions.Caching.Memory;
using System;
using GalteTix.Controllers.Internals;
using GalteTix.Models;
using System.Runtime.CompilerServices;
using GalteTix.Models.HTTP.Compass;
using NLog;

namespace GalteTix.Controllers
{
    /// <summary>
    /// Process-wide cache shared by all clients and tenants; entries are told apart only by the
    /// key.
    /// </summary>
    public class CacheRequest : IDisposable
    {
        private static Lazy<CacheRequest> instance = new Lazy<CacheRequest>(() => new CacheRequest());

        private MemoryCache memoryCache;
        private bool disposedValue;

        private CacheRequest()
        {
            memoryCache = new MemoryCache(new MemoryCacheOptions());
        }

        ~CacheRequest()
        {
            Dispose(disposing: false);
        }

        /// <summary>
        /// Get an instance of <see cref="CacheRequest"/> - type singleton
        /// </summary>
        /// <returns></returns>
        public static CacheRequest Get()
        {
            // After Dispose, the next Get builds a new, empty cache, so nothing cached earlier
            // survives.
            if (instance.Value.disposedValue)
            {
                instance = new Lazy<CacheRequest>(() => new CacheRequest());
            }
            return instance.Value;
        }

        internal static bool TryGetValue<TItem>(object key, out TItem value) where TItem : class
        {
            bool isFound = Get().memoryCache.TryGetValue(key, out value);
            ConnectorLogger.GetLogger().Debug($"CacheRequest TryGetValue : key = {key} found ? {isFound}");
            return isFound;
        }

        internal static TItem Set<TItem>(object key, TItem value, MemoryCacheEntryOptions options)
        {
            ConnectorLogger.GetLogger().Debug($"CacheRequest Set : key = {key}");
            return Get().memoryCache.Set(key, value, options);
        }

        /// <summary>
        /// memberName defaults to the calling method, e.g.
        /// "CompassApiClient.GetPlatformServiceUrls.tenantA.&lt;Compass URL&gt;.&lt;Registry URL&gt;".
        /// Calls from different methods or for different platform URLs give different keys.
        /// </summary>
        public static string GetCacheEntryName(Type t, PlatformConnectionInfo platformConnectionInfo, [CallerMemberName] string memberName = "")
        {
            // DO NOT TOUCH - To make sure that two ticket with different platform URL / tenant name do not fetch the same results
            return t.Name + "." + memberName + "." + platformConnectionInfo.PlatformTenant + "." + platformConnectionInfo.CompassServiceUrl + "." + platformConnectionInfo.RegistryServiceUrl;
        }

        /// <summary>
        /// Close the service instance and release the memory
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Effective release the memory
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Calling Dispose again does nothing.
            if (!disposedValue)
            {
                // From the finalizer, the managed MemoryCache is not disposed.
                if (disposing)
                {
                    memoryCache?.Dispose();
                }

                disposedValue = true;
            }
        }
    }
}
