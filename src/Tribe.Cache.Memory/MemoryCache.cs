/*
 * Keeps one private CacheTable and forwards every call to it unchanged, so each instance holds its
 * own entries.
 */
namespace Tribe.Cache
{
    using System;

    using Tribe.Cache.Helpers;
    using Tribe.Cache.Model;
    using Tribe.Cache.Storage;

    public class MemoryCache
    {
        private readonly CacheTable cacheTable = new CacheTable();

        public CacheItem Get(string entryId)
        {
            return cacheTable.Get(entryId);
        }

        /// <summary>
        /// With true, the expiration becomes now plus the span given at Put; a missing id gives
        /// null.
        /// </summary>
        public CacheItem Get(string entryId, bool resetDateOfExpiration)
        {
            return cacheTable.Get(entryId, resetDateOfExpiration);
        }

        /// <summary>
        /// Under an id already held, Put returns the held item and does not store the new value.
        /// </summary>
        public CacheItem Put<T>(Func<T> item, TimeSpan spanToCache, string cacheId)
        {
            return cacheTable.Put(item, spanToCache, cacheId);
        }

        public void Delete(string cacheId)
        {
            cacheTable.Delete(cacheId);
        }

        public void ClearCache()
        {
            cacheTable.ClearCache();
        }

        public int Count()
        {
            return cacheTable.Count();
        }

        public void ClearExpired()
        {
            cacheTable.ClearExpired();
        }
    }
}
