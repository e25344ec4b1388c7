// Replaces the J# class library (vjslib): java.security.Security, a property store.
namespace java.security
{
    /// <summary>
    /// Security properties. This library keeps no DNS cache, so "networkaddress.cache.ttl" is
    /// always in effect as 0 whatever is set, and nothing is stored.
    /// </summary>
    public static class Security
    {
        public static void setProperty(string key, string datum) { }
    }
}
