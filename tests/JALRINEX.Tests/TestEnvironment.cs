using System;
using System.IO;
using Ninject;

namespace JALRINEX.Tests
{
    /// <summary>
    /// Runs the tests from the checkout root, where the settings' relative folders lie, with the
    /// kernel built by the start. The local servers are started by scripts/test.sh.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string Root;

        static TestEnvironment()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "JALRINEX.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            Root = dir;
            Environment.CurrentDirectory = Root;
        }

        public static IKernel CreateKernel()
        {
            Environment.CurrentDirectory = Root;
            return JALRINEX.Batch.Program.CreateKernel();
        }

        public static T Get<T>()
        {
            return CreateKernel().Get<T>();
        }
    }
}
