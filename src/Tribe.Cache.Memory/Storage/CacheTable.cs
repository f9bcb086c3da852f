/*
 * Dictionary of CacheTableItem entries keyed by id, compared ordinally and case-sensitively.
 */
namespace Tribe.Cache.Storage
{
    using System.Collections.Generic;

    internal class CacheTable : Dictionary<string, CacheTableItem>
    {
    }
}
