namespace DotNetCachingWrapper
{
    using System;
    using System.Runtime.Caching;

    /// <summary>
    /// Performs generic object caching on server using the underlying MemoryCache object
    /// </summary>
    /// <remarks>
    /// <para>It is possible to generate "out of memory" errors if you don't select an appropriate "slidingExperation". 
    /// If you are caching on multiple servers, pay careful attention to what is cached on each server and your
    /// server's memory footprint</para>
    /// </remarks>
    /// <typeparam name="T">Type of the cached object</typeparam>
    public class CacheWrapper<T>
    {
        private static MemoryCache _objectCache = MemoryCache.Default;
        private CacheItemPolicy _policy = new CacheItemPolicy();

        /// <summary>
		/// Constructor
		/// </summary>
		public CacheWrapper()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CacheWrapper(TimeSpan slidingExperation, CacheEntryRemovedCallback removeCallback)
        {
            this._policy.SlidingExpiration = slidingExperation;
            this._policy.RemovedCallback = removeCallback;
        }

        /// <summary>
        /// Policy object governing the lifetime of the cached object
        /// </summary>
        public CacheItemPolicy Policy
        {
            set { _policy = value; }
            get { return _policy; }
        }

        /// <summary>
        /// Callback to invoke when removing a cached item
        /// </summary>
        public CacheEntryRemovedCallback RemovedCallback
        {
            set
            {
                this._policy.RemovedCallback = value;
            }
            get { return this._policy.RemovedCallback; }
        }

        public TimeSpan SlidingExpiration
        {
            set { this._policy.SlidingExpiration = value; }
            get { return _policy.SlidingExpiration; }
        }

        /// <summary>
		/// Adds an object into cache by key.
		/// </summary>
		/// <remarks>
        /// Typically used for one-off object caches
		/// </remarks>
		/// <param name="cacheKeyName">Cache key to use for this cache entry</param>
		/// <param name="cacheItem">Data to be cached</param>
        /// <param name="slidingExperation">Max time allowed between cache accesses</param>
        /// <param name="removeCallback">Optional callback to execute when object is being removed from cache</param>
        public void Add(string cacheKeyName, T cacheItem, TimeSpan slidingExperation, CacheEntryRemovedCallback removeCallback)
        {
            this._policy = new CacheItemPolicy()
            {
                Priority = CacheItemPriority.Default,
                SlidingExpiration = slidingExperation,
                RemovedCallback = removeCallback
            };
            _objectCache.Set(cacheKeyName, cacheItem, this._policy);
        }

        /// <summary>
        /// Adds an object into cache by key using existing CacheItemPolicy object
        /// </summary>
        /// <remarks>Typically used for subsequent caching of cache item</remarks>
        /// <param name="cacheKeyName">Cache key to use for this cache entry</param>
        /// <param name="cacheItem">Data to be cached</param>
        public void Add(string cacheKeyName, T cacheItem)
        {
            _objectCache.Set(cacheKeyName, cacheItem, this._policy);
        }

        /// <summary>
        /// Adds an object into cache by key using existing CacheItemPolicy object
        /// </summary>
        /// <remarks>Typically used for subsequent caching of cache item</remarks>
        /// <param name="guid">Cache key to use for this cache entry as a guid</param>
        /// <param name="cacheItem">Data to be cached</param>
        public void Add(Guid guid, T cacheItem)
        {
            _objectCache.Set(guid.ToString(), cacheItem, this._policy);
        }

        /// <summary>
        /// Determines if cache contains the cached object by key
        /// </summary>
        /// <param name="key">Key of object to check</param>
        /// <returns></returns>
        public bool Contains(string key)
        {
            return _objectCache.Contains(key);
        }

        /// <summary>
        /// Determines if cache contains the cached object by cache key
        /// </summary>
        /// <param name="guid">Key of object to check as guid</param>
        /// <returns></returns>
        public bool Contains(Guid guid)
        {
            return _objectCache.Contains(guid.ToString());
        }

        /// <summary>
        /// Retrieves an object from cache by key
        /// </summary>
        /// <param name="key">Key of object to retrieve</param>
        /// <returns>Typed object retrieved from cache</returns>
        public T Get(string key)
        {
            object item = _objectCache[key];
            return item == null ? default(T) : (T)item;
        }

        /// <summary>
        /// Retrieves an object from cache by key
        /// </summary>
        /// <param name="key">Key of object to retrieve as guid</param>
        /// <returns>Typed object retrieved from cache</returns>
        public T Get(Guid key)
        {
            object item = _objectCache[key.ToString()];
            return item == null ? default(T) : (T)item;
        }

        /// <summary>
        /// Removes object from cache by its key
        /// </summary>
        /// <remarks>Used for creating a new cache item after item has been removed</remarks>
        /// <param name="key">Key of entry to remove from cache</param>
        public void Remove(string key)
        {
            if(_objectCache.Contains(key))
                _objectCache.Remove(key);
        }

        /// <summary>
        /// Sets a cache policy governing future objects added into cache
        /// </summary>
        /// <param name="priority">Cache priority</param>
        /// <param name="slidingExperation">Object's sliding experiation</param>
        /// <param name="removeCallback">Cache notification for when object is removed from cache</param>
        public void SetPolicy(CacheItemPriority priority, TimeSpan slidingExperation, CacheEntryRemovedCallback removeCallback)
        {
            _policy = new CacheItemPolicy()
            {
                Priority = priority,
                RemovedCallback = removeCallback,
                SlidingExpiration = slidingExperation
            };
        }
    }
}
