using System;
using System.IO;
using System.Windows.Forms;
using customs_bll;

namespace Example
{
    // Does the host program's part: the database, the login's organisation and user, one screen.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string v_dir = AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(Path.Combine(v_dir, "customs.db")))
            {
                new CallService().ExecuteSql(File.ReadAllText(Path.Combine(v_dir, "customs.sql")));
            }
            GlobaVariable.Var.Orgid = 1;
            GlobaVariable.Var.Username = Environment.UserName;
            Application.Run(new FrmPd());
        }
    }
}
