/*
 * Holds the compile-time values that tie the plugin to its license module and feed logger setup:
 * sink endpoints, release tags and project naming.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/0";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.1.63.11";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
