using System.IO;
using customs_bll;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Customs.Tests
{
    // A new database file, with customs_bll's schema loaded through CallService, for each test.
    public abstract class DatabaseTest
    {
        protected DatabaseTest()
        {
            // Every test starts with a new database file and organisation 1.
            NewDatabase();
        }

        public static void NewDatabase()
        {
            string v_dir = System.AppDomain.CurrentDomain.BaseDirectory;
            // File.Delete does not throw when the file is missing.
            File.Delete(Path.Combine(v_dir, "customs_test.db"));
            new CallService().ExecuteSql(File.ReadAllText(Path.Combine(v_dir, "customs.sql")));
            // Set after the schema loads, so every test runs as organisation 1.
            GlobaVariable.Var.Orgid = 1;
            GlobaVariable.Var.Username = "tester";
        }
    }
}
