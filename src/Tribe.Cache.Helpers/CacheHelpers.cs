using System;
using System.Collections.Generic;
using Tribe.Cache.Model;

namespace Tribe.Cache.Helpers {
    internal static class CacheDictionaryHelpers {
        /// <summary>
        /// Get a cache item by it's id.
        /// </summary>
        /// <param name="source">The cache dictionary</param>
        /// <param name="entryId">The cache id</param>
        /// <returns>The cache item or null if no cache item was found.</returns>
        public static CacheItem Get(this IDictionary<string, CacheItem> source, string entryId) {
            try {
                // A missing id throws here and yields null. Any read that succeeds sets IsDirty.
                var cacheItem = source[entryId];
                cacheItem.IsDirty = true;
                return cacheItem;
            } catch (KeyNotFoundException) {
                return null;
            }
        }

        /// <summary>
        /// Puts a cache item in the cache dictionary
        /// </summary>
        /// <param name="source">The cache dictionary</param>
        /// <param name="item">The item to be cached</param>
        /// <param name="secondsToCache">How long it should be cached</param>
        /// <param name="cacheId">The id of the cache item</param>
        /// <returns>The cache item</returns>
        public static CacheItem Put<T>(this IDictionary<string, CacheItem> source, Func<T> item, int secondsToCache, string cacheId) {
            // The factory runs before the add attempt, so it runs even when the id is already
            // cached; its result is then dropped. Sixty seconds from 12:00:00 local time gives
            // 12:01:00.
            var cacheItem = new CacheItem {
                DateOfExpiration = DateTime.Now.AddSeconds(secondsToCache),
                EntryId = cacheId,
                Item = item(),
                IsDirty = false
            };

            try {
                source.Add(cacheItem.EntryId, cacheItem);
                return cacheItem;
            } catch (ArgumentException) {
                // A duplicate id makes Add throw, so the existing entry is returned instead, and
                // Get marks it dirty.
                return source.Get(cacheId);
            }
        }

        /// <summary>
        /// Check if a cache item has expired.
        /// </summary>
        /// <param name="source">The cache dictionary</param>
        /// <param name="entryId">The id of the cache item to check</param>
        /// <returns>True if it has expired. False if it has not expired.</returns>
        public static bool HasItemExpired(this IDictionary<string, CacheItem> source, string entryId) {
            // A missing id throws. An entry counts as expired only once its expiration time has
            // passed.
            return source[entryId].DateOfExpiration < DateTime.Now;
        }
    }
}
