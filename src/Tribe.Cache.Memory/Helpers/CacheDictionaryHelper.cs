/*
 * Extension methods that read, insert, refresh, remove and purge cache entries, all serialized
 * through one static reader-writer lock shared by every table. Reads and Count take the read lock,
 * and every change takes the write lock. Recursion is allowed so Put can fall back to Get while
 * still holding the write lock.
 */
using System.Threading;

namespace Tribe.Cache.Helpers
{
    using System;
    using System.Collections.Generic;

    using Tribe.Cache.Storage;

    internal static class CacheDictionaryHelper
    {
        /// <summary>
        /// This lock is static, so one lock guards every table these helpers touch, not one lock
        /// per table.
        /// </summary>
        private static readonly ReaderWriterLockSlim CacheLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public static CacheTableItem Get(this CacheTable source, string entryId)
        {
            CacheLock.EnterReadLock();

            try
            {
                // A missing key throws KeyNotFoundException, which the catch turns into a null
                // result.
                var cacheTableItem = source[entryId];
                cacheTableItem.IsDirty = true;

                return cacheTableItem;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
            finally
            {
                CacheLock.ExitReadLock();
            }
        }

        public static CacheTableItem Get(this CacheTable source, string entryId, bool resetDateOfExpiration)
        {
            CacheLock.EnterWriteLock();

            try
            {
                var result = source[entryId];

                // The entry is removed and re-added under the same key. Its expiry becomes now
                // plus its own SpanToCache, so a 5-minute entry read at time t now expires at t
                // plus 5 minutes.
                source.Remove(entryId);

                result.DateOfExpiration = DateTime.Now.Add(result.SpanToCache);

                source.Add(entryId, result);

                result.IsDirty = true;

                return result;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
            finally
            {
                CacheLock.ExitWriteLock();
            }
        }

        public static CacheTableItem Put<T>(
            this CacheTable source,
            Func<T> item,
            TimeSpan spanToCache,
            string cacheId)
        {
            // The factory runs before the lock is taken, so a slow factory blocks no other reader
            // or writer.
            var cacheTableItem = new CacheTableItem
                                     {
                                         DateOfExpiration = DateTime.Now.Add(spanToCache),
                                         EntryId = cacheId,
                                         Item = item(),
                                         IsDirty = false,
                                         SpanToCache = spanToCache
                                     };

            CacheLock.EnterWriteLock();

            try
            {

                source.Add(cacheTableItem.EntryId, cacheTableItem);
                return cacheTableItem;
            }
            catch (ArgumentException)
            {
                // Add throws ArgumentException when the key is already present. In that case the
                // existing entry is returned, marked dirty by Get, and the newly built item is
                // dropped. Get's read lock nests inside the write lock because of the recursion
                // policy.
                return source.Get(cacheId);
            }
            finally
            {
                CacheLock.ExitWriteLock();
            }
        }

        public static void Delete(this CacheTable source, string cacheId)
        {
            CacheLock.EnterWriteLock();

            try
            {
                source.Remove(cacheId);
            }
            finally
            {
                CacheLock.ExitWriteLock();
            }
        }

        public static void ClearCache(this IDictionary<string, CacheTableItem> source)
        {
            CacheLock.EnterWriteLock();

            try
            {
                source.Clear();
            }
            finally
            {
                CacheLock.ExitWriteLock();
            }
        }

        public static int Count(this CacheTable source)
        {
            CacheLock.EnterReadLock();

            try
            {
                return source.Count;
            }
            finally
            {
                CacheLock.ExitReadLock();
            }
        }

        public static void ClearExpired(this CacheTable source)
        {
            CacheLock.EnterWriteLock();

            // Keys are gathered first and removed in a second loop, so source is not changed while
            // it is being enumerated.
            var expiredItems = new CacheTable();

            try
            {
                foreach (var item in source)
                {
                    if (item.Value.HasItemExpired())
                    {
                        expiredItems.Add(item.Key, item.Value);
                    }
                }

                foreach (var expiredItem in expiredItems)
                {
                    source.Remove(expiredItem.Key);
                }
            }
            finally
            {
                CacheLock.ExitWriteLock();
            }
        }
    }
}
