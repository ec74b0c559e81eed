using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Assembly.Tests
{
    /// <summary>
    /// A new database from the schema, made and opened as Zarządzanie bazami and Zmiana bazy do.
    /// </summary>
    internal static class TestDb
    {
        /// <summary>
        /// The test host gives the base folder without the closing separator that the program's
        /// paths (BaseDirectory + "db.sql") expect, as they get it when the program runs.
        /// </summary>
        [ModuleInitializer]
        internal static void SetBaseDirectory()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(AppDomain.CurrentDomain)).ApplicationBase = dir + Path.DirectorySeparatorChar;
        }

        public static string Fresh()
        {
            string name = "test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DatabaseOptionsForm.CreateDatabase(name);
            DatabaseChooseForm.ConnectToDB(name);
            return name;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
