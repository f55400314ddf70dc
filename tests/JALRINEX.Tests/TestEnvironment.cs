using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ninject;
using Xunit;

// The tests share one database, the Maildir and the report folders: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

        /// <summary>A new instance per call, as the web host resolves one per request.</summary>
        public static T Get<T>()
        {
            return CreateKernel().Get<T>();
        }

        /// <summary>A name no earlier run has used, for rows whose names must be unique.</summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The raw text of every message the local SMTP server delivered that names the text given.</summary>
        public static List<string> MailsWith(string text)
        {
            string dir = Path.Combine(Root, ".local", "maildir", "new");
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).Select(File.ReadAllText).Where(m => m.Contains(text)).ToList()
                : new List<string>();
        }
    }
}
