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

namespace PipeStudio.Tests
{
    /// <summary>
    /// The classes share the program's singletons, so they run in one fixed order: the start first,
    /// the cloud last (its session and background work outlive its tests), the rest by name.
    /// </summary>
    public class FixedOrder : Xunit.ITestCollectionOrderer
    {
        public System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> collections) =>
            System.Linq.Enumerable.OrderBy(collections, c => (c.DisplayName.Contains(".StartTests") ? "0" : c.DisplayName.Contains(".CloudTests") ? "2" : "1") + c.DisplayName, System.StringComparer.Ordinal);
    }
}
