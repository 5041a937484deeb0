/*
 * Starts and stops the plugin inside the Resto.Front.Api host. Construction sets up a global
 * Serilog logger with HTTP, Sentry and host-log sinks, then passes the shared subscription stack
 * to TestPlugin.Plugin.Run. Dispose stops the plugin, disposes the stack's entries, flushes the
 * logger and logs completion. Failures are logged to the host log, not thrown.
 */
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Sentry;
using Sentry.Serilog;
using Serilog.Events;

namespace Plugin
{
    /// <summary>
    /// Точка входа
    /// </summary>
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Подписки на события
        /// </summary>
        readonly Stack<IDisposable> subscriptions;

        /// <summary>
        /// Конструктор
        /// </summary>
        public EntryPoint()
        {
            // Created before the try so that Dispose can drain it even when initialization throws.
            subscriptions = new Stack<IDisposable>();
            try
            {
                InitializeComponents();
                TestPlugin.Plugin.Run(subscriptions, Consts.ReleaseVersion);
            }
            catch (Exception ex)
            {
                // Written straight to the host log because the failure may have happened before
                // the Serilog logger existed.
                PluginContext.Log.Error(ex.Message, ex);
            }
        }
        
        private void InitializeComponents()
        {
            InitializeLogger();
            
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Http(
                    Consts.ElkUrl,
                    queueLimitBytes: null
                )
                .WriteTo.Sentry(o =>
                    {
                        o.Dsn = Consts.SentryDsn;
                        o.Environment = Consts.ReleaseType;
                        o.Release = Consts.ReleaseVersion;
                        // Warning and above become Sentry events; Information and lower go only to
                        // the HTTP and host sinks.
                        o.MinimumBreadcrumbLevel = LogEventLevel.Warning;
                        o.MinimumEventLevel = LogEventLevel.Warning;
                        o.DefaultTags["ProjectName"] = Consts.ProjectName;
                        o.DefaultTags["SourceName"] = Consts.SourceName;
                        o.DefaultTags["ReleaseVersion"] = Consts.ReleaseVersion;
                        o.DefaultTags["ReleaseType"] = Consts.ReleaseType;
                        o.SendDefaultPii = true;
                        o.StackTraceMode = StackTraceMode.Enhanced;
                    })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception exception)
            {
                PluginContext.Log.Error(exception.Message, exception);
            }
            
            // Popping drains in reverse order of pushing, and each Dispose has its own try, so one
            // failing subscription does not leave the rest attached.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Error(ex.Message, ex);
                }
            }

            // Flushes queued events from the sinks before the plugin unloads; the final message
            // goes to the host log directly because the Serilog logger is now closed.
            Log.CloseAndFlush();
            
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
