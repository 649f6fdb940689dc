using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace WP7Weather.Tests
{
    internal static class PhoneStore
    {
        /// <summary>
        /// Each test run gets an empty isolated store: IsolatedStorage lives under XDG_DATA_HOME.
        /// </summary>
        [ModuleInitializer]
        internal static void UseFreshStore()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("phone").FullName);
        }
    }
}
