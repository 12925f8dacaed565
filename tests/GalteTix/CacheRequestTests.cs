/*
 * Checks how CacheRequest names entries and how its static store behaves. A name joins the type's
 * short name, the caller's or a given name, the tenant and both platform URLs. A stored value
 * stays findable until the cache returned by Get is disposed.
 */
using GalteTix.Controllers;
using GalteTix.Models;
using Microsoft.Extensions.Caching.Memory;
using Xunit;

namespace Tests.GalteTix
{
    public class CacheRequestTests
    {
        [Fact]
        public void EntryNameJoinsTypeCallerTenantAndPlatformUrls()
        {
            var info = new PlatformConnectionInfo { PlatformTenant = "T1", CompassServiceUrl = "https://c1", RegistryServiceUrl = "https://r1" };
            var otherPlatform = new PlatformConnectionInfo { PlatformTenant = "T1", CompassServiceUrl = "https://c2", RegistryServiceUrl = "https://r1" };

            // With no name given, the calling method's name fills the second part, and the type
            // adds only its short name, not its namespace.
            Assert.Equal("CacheRequestTests.EntryNameJoinsTypeCallerTenantAndPlatformUrls.T1.https://c1.https://r1", CacheRequest.GetCacheEntryName(typeof(CacheRequestTests), info));
            Assert.Equal("CacheRequestTests.Other.T1.https://c1.https://r1", CacheRequest.GetCacheEntryName(typeof(CacheRequestTests), info, "Other"));
            Assert.NotEqual(CacheRequest.GetCacheEntryName(typeof(CacheRequestTests), info), CacheRequest.GetCacheEntryName(typeof(CacheRequestTests), otherPlatform));
        }

        [Fact]
        public void StoredValueIsFoundUntilTheCacheIsDisposed()
        {
            var value = new object();
            CacheRequest.Set("key", value, new MemoryCacheEntryOptions());

            Assert.True(CacheRequest.TryGetValue("key", out object found));
            Assert.Same(value, found);
            Assert.False(CacheRequest.TryGetValue("other", out object _));

            // Disposing the cache drops every entry, so the key stored earlier is no longer found.
            CacheRequest.Get().Dispose();
            Assert.False(CacheRequest.TryGetValue("key", out object _));
        }
    }
}
