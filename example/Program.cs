using System;

namespace Example
{
    /// <summary>
    /// Does the host's part: loads the plug-in, keeps it loaded until Enter is pressed, then unloads it.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (new Plugin.EntryPoint())
            {
                Console.WriteLine("Plug-in loaded; press Enter to unload it.");
                Console.ReadLine();
            }
        }
    }
}
