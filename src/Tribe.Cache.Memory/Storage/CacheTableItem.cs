/*
 * CacheItem extended with a settable SpanToCache, the entry type CacheTable stores.
 */
namespace Tribe.Cache.Storage
{
    using System;

    using Tribe.Cache.Model;

    internal class CacheTableItem : CacheItem
    {
        public TimeSpan SpanToCache { get; set; }
    }
}
