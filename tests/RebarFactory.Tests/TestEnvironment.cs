using System;
using System.IO;
using Xunit;

// The forms share Rbf's settings folder and the Windows Forms thread state, so the tests run one
// after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace RebarFactory.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// Before any test touches Rbf, %APPDATA% (under Mono $XDG_CONFIG_HOME) is pointed at a new
        /// temporary folder, so the tests never read or write the user's own settings.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rbf_tests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }
    }
}
