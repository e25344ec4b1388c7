// Replaces the J# class library (vjslib): java.security.Security, a property store.
namespace java.security
{
    /// <summary>
    /// Security properties. This library keeps no DNS cache, so "networkaddress.cache.ttl" is
    /// always in effect as 0 whatever is set.
    /// </summary>
    public static class Security
    {
        private static readonly java.util.Properties props = new java.util.Properties();

        public static void setProperty(string key, string datum) => props.setProperty(key, datum);
        public static string getProperty(string key) => props.getProperty(key);
    }
}
