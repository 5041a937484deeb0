// Stand-in for the POS terminal's plug-in API (the host program is not rebuilt here): only the members
// this plug-in calls. Its log stands in for the terminal log and writes each line to standard output.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    public static class PluginContext
    {
        /// <summary>
        /// The terminal log; a test may swap it.
        /// </summary>
        public static ILog Log { get; set; } = new ConsoleLog();

        private sealed class ConsoleLog : ILog
        {
            public void Info(string message) => Console.WriteLine("INFO  " + message);
            public void Warn(string message) => Console.WriteLine("WARN  " + message);
            public void Error(string message) => Console.WriteLine("ERROR " + message);
            public void Error(string message, Exception exception) => Error(message + Environment.NewLine + exception);
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Only carries the licence module id; nothing here checks or grants a licence.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}
