/*
 * Base fixture for the grid tests; xUnit makes a fresh instance per test. Each instance builds a
 * shown host form with a MyDataGridView over a three-row table, plus a Windows Forms timer that
 * closes message boxes and runs OnNextTick. Helpers click buttons, cells and DataWindow list rows
 * through the calls or window messages a user's action produces, then pump events with
 * Application.DoEvents. Settings directories are deleted before and after each test, and Dispose
 * rethrows the first UI-thread exception so it fails the test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyControls;

namespace Customs.Tests
{
    // A shown form "FrmHost" holding MyDataGridView "Grid" bound to a DataTable, as a program lays
    // them out. Message boxes are closed as they open and their captions kept in Messages.
    public abstract class GridTest : IDisposable
    {
        protected Form Host = new Form { Name = "FrmHost" };
        protected MyDataGridView Grid = new MyDataGridView { Name = "Grid", Dock = DockStyle.Fill };
        protected DataTable Table = new DataTable();
        protected List<string> Messages = new List<string>();
        // Run once, on the next tick, inside whatever dialog is then open.
        protected Action OnNextTick;
        /// <summary>
        /// Exceptions raised on the UI thread during a test, kept until Dispose.
        /// </summary>
        private List<Exception> Errors = new List<Exception>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it also runs while a dialog's modal
        /// loop or DoEvents pumps messages.
        /// </summary>
        private Timer Ticker = new Timer { Interval = 50 };

        protected GridTest()
        {
            // Removes settings saved by an earlier test or run, so the dialogs do not open with
            // them.
            DeleteSettings();
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColName", HeaderText = "名称", DataPropertyName = "Name" });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColQty", HeaderText = "数量", DataPropertyName = "Qty", ValueType = typeof(int) });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColCode", HeaderText = "编码", DataPropertyName = "Code" });
            // Sel has no DataPropertyName, so its values live only in the grid and start null.
            Grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Sel", HeaderText = "", TrueValue = 1, FalseValue = 0 });
            Table.Columns.Add("Name");
            Table.Columns.Add("Qty", typeof(int));
            Table.Columns.Add("Code");
            Table.Rows.Add("b", 5, "x1");
            Table.Rows.Add("a", 9, "x2");
            Table.Rows.Add("c", 1, "y1");
            // With no new-row line, the grid holds exactly one row per table row, which the
            // row-count assertions rely on.
            Grid.AllowUserToAddRows = false;
            Grid.DataSource = Table;
            Host.Controls.Add(Grid);
            Application.ThreadException += OnThreadException;
            Ticker.Tick += OnTick;
            Ticker.Start();
            Host.Show();
            Application.DoEvents();
        }

        private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Errors.Add(e.Exception);
        }

        private void OnTick(object sender, EventArgs e)
        {
            // The forms are copied to a list first, because closing a form changes
            // Application.OpenForms while it is being enumerated.
            foreach (Form v_form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (v_form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(v_form.Text);
                    v_form.Close();
                }
            }
            if (OnNextTick != null)
            {
                // The action is cleared before it runs, so a dialog it opens does not run it again
                // while that dialog's modal loop keeps the timer ticking. The action may also set
                // a new one.
                Action v_action = OnNextTick;
                OnNextTick = null;
                v_action();
            }
        }

        protected static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Single();
        }

        protected static void Click(Control arg_form, string arg_button)
        {
            // Single fails the test when the name is missing or matched twice. Focus and DoEvents
            // come before the click so the focus change is processed as it would be for a user.
            Button v_button = (Button)arg_form.Controls.Find(arg_button, true).Single();
            v_button.Focus();
            Application.DoEvents();
            v_button.PerformClick();
            Application.DoEvents();
        }

        // A left click on a cell's middle as the user makes it: it reaches the visible control that
        // covers the cell, or else the grid.
        protected static void ClickCell(DataGridView arg_grid, string arg_column, int arg_row)
        {
            Rectangle v_cell = arg_grid.GetCellDisplayRectangle(arg_grid.Columns[arg_column].Index, arg_row, false);
            Point v_point = new Point(v_cell.X + v_cell.Width / 2, v_cell.Y + v_cell.Height / 2);
            // When a cell is in edit, the editing control over it takes the click instead of the
            // grid. Converting through screen coordinates puts the point into that control's own
            // space.
            Control v_target = arg_grid.GetChildAtPoint(v_point, GetChildAtPointSkip.Invisible) ?? arg_grid;
            ClickAt(v_target, v_target.PointToClient(arg_grid.PointToScreen(v_point)));
        }

        // A left click on row arg_index of the open DataWindow list.
        protected static void ClickListRow(Form arg_form, int arg_index)
        {
            ListBox v_rows = arg_form.Controls.OfType<ListBox>().Single();
            Rectangle v_row = v_rows.GetItemRectangle(arg_index);
            ClickAt(v_rows, new Point(v_row.X + 2, v_row.Y + 2));
        }

        private static void ClickAt(Control arg_target, Point arg_point)
        {
            // WM_LBUTTONDOWN and WM_LBUTTONUP, with the left button and the point in the target.
            foreach (int v_message in new[] { 0x201, 0x202 })
            {
                // wParam 1 marks the left button as down. lParam packs Y in the high word and X in
                // the low, so (30, 10) becomes 655390.
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(arg_target,
                    new object[] { Message.Create(arg_target.Handle, v_message, (IntPtr)1, (IntPtr)((arg_point.Y << 16) | arg_point.X)) });
            }
            Application.DoEvents();
        }

        // Enters a DataWindow cell, types arg_typed and clicks the list's row arg_index.
        protected static void Pick(MyDataGridView arg_list, string arg_column, int arg_row, string arg_typed, int arg_index)
        {
            arg_list.CurrentCell = arg_list[arg_column, arg_row];
            Application.DoEvents();
            ((DataWindow)arg_list.EditingControl).Text = arg_typed;
            // The DataWindow's list is expected to be the only ListBox on the form. Raising its
            // Click takes the selected row.
            ListBox v_rows = arg_list.FindForm().Controls.OfType<ListBox>().Single();
            v_rows.SelectedIndex = arg_index;
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(v_rows, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private static void DeleteSettings()
        {
            foreach (string v_dir in new[] { "reportXml", "UsrSetting", "AutoSetup" })
            {
                string v_path = Path.Combine(Application.StartupPath, v_dir);
                if (Directory.Exists(v_path)) Directory.Delete(v_path, true);
            }
        }

        public void Dispose()
        {
            Ticker.Stop();
            // Forms still open, dialogs included, are disposed so the next test starts with only
            // its own.
            foreach (Form v_form in Application.OpenForms.Cast<Form>().ToList()) v_form.Dispose();
            Application.ThreadException -= OnThreadException;
            DeleteSettings();
            if (Errors.Count > 0) throw Errors[0];
        }
    }
}
