/* Stand-in for clearCache.dll, another program's native library that clears the Internet cache
   before and after a session (024 ClearCache.cs). There is no such cache to clear here: each
   export returns, and the two clears report success. */

void setClearCacheStartTime(void) {}

void SetupDomainWhitelist(const char *domainWhitelist) { (void)domainWhitelist; }

int RemoveInternetCacheBefore(void) { return 1; }

int RemoveInternetCacheAfter(void) { return 1; }
