/*
 * Runs MemoryCache through each public operation, printing the entry count after each change.
 */
namespace Tribe.Cache.Example
{
    using System;

    internal static class Program
    {
        private static void Main()
        {
            var cache = new MemoryCache();

            cache.Put(() => "Alice", TimeSpan.FromMinutes(5), "user:1");
            cache.Put(() => 42, TimeSpan.FromMinutes(5), "answer");
            Console.WriteLine($"Put two items, Count = {cache.Count()}");

            Console.WriteLine($"Get user:1 = {cache.Get("user:1").Item}, answer = {cache.Get("answer").Item}");
            // Get returns null for an id never put, hence the null-conditional access here.
            Console.WriteLine($"Get missing = {cache.Get("missing")?.Item ?? "null"}");

            // Resetting sets the expiration to now plus the 5 minutes given at Put.
            var reset = cache.Get("user:1", true);
            Console.WriteLine($"Get user:1 with its expiration reset, DateOfExpiration = {reset.DateOfExpiration:O}");

            // A -1 minute span is already expired, so ClearExpired drops only this entry: Count
            // then reads 2, then 1 after Delete and 0 after ClearCache.
            cache.Put(() => "stale", TimeSpan.FromMinutes(-1), "old");
            Console.WriteLine($"Put an item already expired, Count = {cache.Count()}");
            cache.ClearExpired();
            Console.WriteLine($"ClearExpired, Count = {cache.Count()}");

            cache.Delete("answer");
            Console.WriteLine($"Delete answer, Count = {cache.Count()}");

            cache.ClearCache();
            Console.WriteLine($"ClearCache, Count = {cache.Count()}");
        }
    }
}
