/*
 * Checks MyDataGridView's own behaviour on the host grid: its context menu, the InputBox search,
 * Shift-click ticking and the Enter key. Protected event methods are invoked by reflection, so
 * each handler runs as the grid would raise it, without real input.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace Customs.Tests
{
    public class MyDataGridViewTests : GridTest
    {
        private ToolStripItem MenuItem(string arg_text)
        {
            // Single fails the test if no item, or more than one, carries the text.
            return Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == arg_text);
        }

        // A right-button release over the cell, as the menu handlers read it.
        private void RightClick(int arg_column, int arg_row)
        {
            Rectangle v_cell = Grid.GetCellDisplayRectangle(arg_column, arg_row, false);
            // Only OnMouseUp is raised, at a point two pixels inside the cell's top-left corner.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid,
                new object[] { new MouseEventArgs(MouseButtons.Right, 1, v_cell.X + 2, v_cell.Y + 2, 0) });
        }

        [Fact]
        public void InputBox_MovesToTheNextMatchingCellAndRefusesEmptyText()
        {
            Grid.CurrentCell = Grid[0, 0];
            MenuItem("查询").PerformClick();
            InputBox v_box = Open<InputBox>();
            Assert.Same(Host, v_box.Owner);
            TextBox v_text = (TextBox)v_box.Controls["TxtFind"];

            v_text.Text = "x";
            Click(v_box, "Btn_Find");
            // x first matches Code x1 at column 2, row 0, then x2 on row 1. With no match left,
            // the caret stays put and one message is shown.
            Assert.Equal(new Point(2, 0), Grid.CurrentCellAddress);
            Click(v_box, "Btn_Find");
            Assert.Equal(new Point(2, 1), Grid.CurrentCellAddress);
            Click(v_box, "Btn_Find");
            Assert.Equal(new Point(2, 1), Grid.CurrentCellAddress);
            Assert.Single(Messages);

            // Empty text is refused with a second message and does not move the caret.
            v_text.Text = "";
            Click(v_box, "Btn_Find");
            Assert.Equal(2, Messages.Count);
            Assert.Equal(new Point(2, 1), Grid.CurrentCellAddress);
        }

        [Fact]
        public void Menu_HidesTheColumnUnderTheMouseAndShowsSortOnlyWithIsSort()
        {
            // Column 1 is ColQty, so only that column is hidden.
            RightClick(1, 0);
            MenuItem("隐藏列").PerformClick();
            Assert.False(Grid.Columns["ColQty"].Visible);
            Assert.True(Grid.Columns["ColCode"].Visible);

            // The menu is opened before each check, and Available is expected to follow IsSort.
            Grid.ContextMenuStrip.Show(Grid, new Point(5, 5));
            Assert.False(MenuItem("排序设置").Available);
            Grid.ContextMenuStrip.Close();
            Grid.IsSort = true;
            Grid.ContextMenuStrip.Show(Grid, new Point(5, 5));
            Assert.True(MenuItem("排序设置").Available);
            Grid.ContextMenuStrip.Close();
        }

        [Fact]
        public void Menu_CopiesTheCellUnderTheMouseAndOpensTheDialogs()
        {
            // Column 2, row 1 holds Code x2.
            RightClick(2, 1);
            MenuItem("复制").PerformClick();
            Assert.Equal("x2", Clipboard.GetText());

            string v_title = null;
            // The dialogs open modally from the menu items, so the timer reads and closes each
            // one.
            OnNextTick = () => { v_title = Open<FrmSetFilter>().Text; Open<FrmSetFilter>().Close(); };
            MenuItem("查询数据").PerformClick();
            Assert.Equal("高级筛选", v_title);
            OnNextTick = () => Click(Open<FrmSetSort>(), "Btn_Close");
            MenuItem("排序设置").PerformClick();
            OnNextTick = () => Click(Open<FrmSetCol>(), "Btn_Close");
            MenuItem("列设置").PerformClick();
            Assert.Empty(Application.OpenForms.OfType<FrmSetCol>());
        }

        [Fact]
        public void ShiftClick_TicksTheRowsFromTheAnchorToTheClickedRow()
        {
            Table.Rows.Add("d", 2, "y2");
            Grid.SelectColName = "Sel";
            MethodInfo v_keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo v_cellClick = typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // Shift is held through KeyDown before the clicks; Keys.ShiftKey with the Shift
            // modifier is what pressing Shift alone reports.
            v_keyDown.Invoke(Grid, new object[] { new KeyEventArgs(Keys.ShiftKey | Keys.Shift) });
            foreach (int v_row in new[] { 1, 3 })
            {
                Grid.CurrentCell = Grid[0, v_row];
                v_cellClick.Invoke(Grid, new object[] { new DataGridViewCellEventArgs(0, v_row) });
            }
            // After rows 1 and 3 are clicked with Shift held, rows 1 and 2 are expected ticked,
            // while rows 0 and 3 stay null.
            Assert.Equal(new object[] { null, true, true, null }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Sel"].Value));
        }

        [Fact]
        public void Enter_IsHandledWithoutMovingDown()
        {
            Grid.CurrentCell = Grid[0, 0];
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new KeyEventArgs(Keys.Return) });
            Application.DoEvents();
            // Return reaches OnKeyDown as a plain key, and the row index is expected to stay 0.
            Assert.Equal(0, Grid.CurrentCellAddress.Y);
        }
    }
}
