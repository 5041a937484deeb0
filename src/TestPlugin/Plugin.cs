/*
 * Writes the module's start and stop messages through the Serilog logger in PluginContext.Log, so
 * PluginContext.Initialize must run before Run or Stop, or Log is still null.
 */
using System;
using System.Collections.Generic;

namespace Plugin.TestPlugin
{
    /// <summary>
    /// Модуль плагина
    /// </summary>
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string releaseVersion)
        {
            PluginContext.Log.Information("{PluginName:l} started, version {ReleaseVersion:l}", Consts.PluginName, releaseVersion);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("{PluginName:l} stopping", Consts.PluginName);
        }
    }
}
