/*
 * Holds one cached value with its id, expiry time and settings; no logic.
 */
namespace Tribe.Cache.Model
{
	using System;


	public class CacheItem
	{
		public  string EntryId {get;set;}
		public object Item {get;set;}		 
		public DateTime DateOfExpiration {get;set;}
		public bool IsDirty {get;set;}
		/// <summary>
		/// Setting this leaves DateOfExpiration unchanged.
		/// </summary>
		public int SecondsToCache {get;set;}
	}
}
