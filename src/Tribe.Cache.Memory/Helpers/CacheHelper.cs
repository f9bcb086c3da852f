/*
 * Reports whether a cache entry's expiry time is strictly before the current local time.
 */
using Tribe.Cache.Storage;

namespace Tribe.Cache.Helpers
{
    internal static class CacheHelper
    {
        public static bool HasItemExpired(this CacheTableItem cacheTableItem)
        {
            return cacheTableItem.DateOfExpiration < System.DateTime.Now;
        }
    }
}
