/*
 * xUnit Facts checking MemoryCache through its public methods; xUnit makes a new class instance
 * per Fact, so each test starts with an empty cache and its counts depend on no other test.
 */
namespace Tribe.Cache.Memory.Tests
{
    using System;

    using Xunit;

    public class MemoryCacheTests
    {
        private readonly MemoryCache cache = new MemoryCache();

        [Fact]
        public void PutThenGetReturnsEachItemAndMarksItDirty()
        {
            // Put hands back an item not yet dirty, while Get of the same id returns it dirty, so
            // reading through Get sets IsDirty.
            Assert.False(cache.Put(() => "a", TimeSpan.FromMinutes(1), "1").IsDirty);
            cache.Put(() => 2, TimeSpan.FromMinutes(1), "2");

            var first = cache.Get("1");
            Assert.Equal("a", first.Item);
            Assert.True(first.IsDirty);
            Assert.Equal(2, cache.Get("2").Item);
            Assert.Null(cache.Get("never"));
        }

        [Fact]
        public void PutUnderHeldIdReturnsTheHeldItem()
        {
            cache.Put(() => "held", TimeSpan.FromMinutes(1), "1");

            // The second Put under "1" returns "held", not "other", and leaves one entry.
            Assert.Equal("held", cache.Put(() => "other", TimeSpan.FromMinutes(1), "1").Item);
            Assert.Equal("held", cache.Get("1").Item);
            Assert.Equal(1, cache.Count());
        }

        [Fact]
        public void GetWithResetMovesExpirationByItsSpan()
        {
            cache.Put(() => "a", TimeSpan.FromMinutes(10), "1").DateOfExpiration = DateTime.MinValue;

            var before = DateTime.Now;
            var item = cache.Get("1", true);

            // The reset happens between before and the second DateTime.Now, so with before at t
            // the new expiration lies between t plus 10 minutes and that later reading plus 10
            // minutes.
            Assert.InRange(item.DateOfExpiration, before.AddMinutes(10), DateTime.Now.AddMinutes(10));
            Assert.Null(cache.Get("never", true));
        }

        [Fact]
        public void DeleteRemovesOnlyThatItem()
        {
            cache.Put(() => "a", TimeSpan.FromMinutes(1), "1");
            cache.Put(() => "b", TimeSpan.FromMinutes(1), "2");

            cache.Delete("1");

            Assert.Equal(1, cache.Count());
            Assert.Null(cache.Get("1"));
            Assert.Equal("b", cache.Get("2").Item);
        }

        [Fact]
        public void ClearExpiredRemovesOnlyExpiredItems()
        {
            // A -1 minute span makes "old" expired at once, so ClearExpired removes it and keeps
            // "new", leaving Count at 1.
            cache.Put(() => "old", TimeSpan.FromMinutes(-1), "old");
            cache.Put(() => "new", TimeSpan.FromMinutes(1), "new");

            cache.ClearExpired();

            Assert.Equal(1, cache.Count());
            Assert.Null(cache.Get("old"));
            Assert.Equal("new", cache.Get("new").Item);
        }

        [Fact]
        public void ClearCacheEmptiesIt()
        {
            cache.Put(() => "a", TimeSpan.FromMinutes(1), "1");
            cache.Put(() => "b", TimeSpan.FromMinutes(1), "2");

            cache.ClearCache();

            Assert.Equal(0, cache.Count());
        }
    }
}
