/*
 * Forwards Serilog events to the host's plugin log, mapping each event level onto the host's
 * Error, Warn or Info call.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;
        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            // Only the rendered template is passed on, so enricher properties such as ProjectName
            // do not appear in the host log.
            var message = logEvent.RenderMessage(_formatProvider);
            
            // Fatal is written as Error, Debug and Verbose as Info, and Warning as Warn.
            if (logEvent.Level >= LogEventLevel.Error)
            {
                // Only Error and Fatal events forward their exception; lower levels send the
                // message alone.
                if (logEvent.Exception != null)
                {
                    PluginContext.Log.Error(message, logEvent.Exception);
                }
                else
                {
                    PluginContext.Log.Error(message);   
                }
            }
            else if (logEvent.Level <= LogEventLevel.Information)
            {
                PluginContext.Log.Info(message);
            }
            else
            {
                PluginContext.Log.Warn(message);
            }
        }
    }
}
