/*
 * Each test points the terminal's PluginContext.Log at a RecordingLog, runs code, then checks the
 * level, message and exception of each recorded call. One test covers the entry point's start and
 * stop messages, the other how IikoSink maps Serilog levels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

// The tests swap the process-wide PluginContext.Log, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Keeps calls in order so a whole sequence can be compared; the exception is null except
        /// for the two-argument Error.
        /// </summary>
        private sealed class RecordingLog : ILog
        {
            public readonly List<(string Level, string Message, Exception Exception)> Entries =
                new List<(string, string, Exception)>();

            public void Info(string message) => Entries.Add(("Info", message, null));
            public void Warn(string message) => Entries.Add(("Warn", message, null));
            public void Error(string message) => Entries.Add(("Error", message, null));
            public void Error(string message, Exception exception) => Entries.Add(("Error", message, exception));
        }

        [Fact]
        public void EntryPointStartsTheModuleAndStopsItOnDispose()
        {
            var log = new RecordingLog();
            PluginContext.Log = log;

            var entryPoint = new EntryPoint();
            // No quotes around the name or version, as the :l format in Plugin.Run renders strings
            // unquoted.
            Assert.Contains(log.Entries, e => e.Level == "Info" && e.Message == "TestPlugin started, version 0.1.63.11");
            Assert.DoesNotContain(log.Entries, e => e.Level == "Error");

            // Later assertions look only past this count, so start-up entries cannot satisfy them.
            var started = log.Entries.Count;
            entryPoint.Dispose();
            Assert.Contains(log.Entries.Skip(started), e => e.Message == "TestPlugin stopping");
            Assert.Equal("Plugin stopped.", log.Entries.Last().Message);
        }

        [Fact]
        public void IikoSinkWritesEachLevelToItsTerminalLogCall()
        {
            var log = new RecordingLog();
            PluginContext.Log = log;
            var exception = new InvalidOperationException("boom");

            // Verbose lets Debug events reach the sink; de-DE makes 1.5 render as "1,5", proving
            // the sink uses the given culture.
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose()
                       .WriteTo.IikoSink(new CultureInfo("de-DE")).CreateLogger())
            {
                logger.Error(exception, "error {Value}", 1.5);
                logger.Error("error");
                logger.Fatal(exception, "fatal");
                logger.Warning("warning");
                logger.Information("information");
                logger.Debug("debug");
            }

            // Fatal lands on Error and Debug on Info, in call order, with exceptions only where
            // the event has one.
            Assert.Equal(new[]
            {
                ("Error", "error 1,5", exception),
                ("Error", "error", (Exception)null),
                ("Error", "fatal", exception),
                ("Warn", "warning", null),
                ("Info", "information", null),
                ("Info", "debug", null),
            }, log.Entries);
        }
    }
}
