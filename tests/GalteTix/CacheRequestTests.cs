using GalteTix.Controllers;
using GalteTix.Models;
using Microsoft.Extensions.Caching.Memory;
using Xunit;

namespace Tests.GalteTix
{
    public class CacheRequestTests
    {
        [Fact]
        public void EntryNameJoinsTypeCallerAndTenant()
        {
            var info = new PlatformConnectionInfo { PlatformTenant = "T1" };

            Assert.Equal("CacheRequestTests.EntryNameJoinsTypeCallerAndTenant.T1", CacheRequest.GetCacheEntryName(typeof(CacheRequestTests), info));
            Assert.Equal("CacheRequestTests.Other.T1", CacheRequest.GetCacheEntryName(typeof(CacheRequestTests), info, "Other"));
        }

        [Fact]
        public void StoredValueIsFoundUntilTheCacheIsDisposed()
        {
            var value = new object();
            CacheRequest.Set("key", value, new MemoryCacheEntryOptions());

            Assert.True(CacheRequest.TryGetValue("key", out object found));
            Assert.Same(value, found);
            Assert.False(CacheRequest.TryGetValue("other", out object _));

            CacheRequest.Get().Dispose();
            Assert.False(CacheRequest.TryGetValue("key", out object _));
        }
    }
}
