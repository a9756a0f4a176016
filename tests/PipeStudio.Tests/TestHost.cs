using System;
using System.IO;
using System.Reflection;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The program builds its install paths as BaseDirectory + "language\" etc., which needs the
    /// trailing separator that a started program's BaseDirectory has. Under Mono the test runner's
    /// AppDomain base lacks it, so it is added (through Mono's own AppDomainSetup) before PipeStatic
    /// reads it. Elsewhere nothing changes.
    /// </summary>
    internal static class TestHost
    {
        public static void Prepare()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return;
            PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance);
            if (setup != null)
                ((AppDomainSetup)setup.GetValue(AppDomain.CurrentDomain)).ApplicationBase = baseDir + Path.DirectorySeparatorChar;
        }
    }
}
