using Serilog;

namespace Plugin.TestPlugin
{
    /// <summary>
    /// Контекст модуля
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        /// Логгер модуля, с именем плагина
        /// </summary>
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("PluginName", Consts.PluginName);
            Log.Information("{PluginName:l} context ready", Consts.PluginName);
        }
    }
}
