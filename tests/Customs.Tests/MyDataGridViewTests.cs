using System;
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
            return Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == arg_text);
        }

        // A right-button release over the cell, as the menu handlers read it.
        private void RightClick(int arg_column, int arg_row)
        {
            Rectangle v_cell = Grid.GetCellDisplayRectangle(arg_column, arg_row, false);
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
            Assert.Equal(new Point(2, 0), Grid.CurrentCellAddress);
            Click(v_box, "Btn_Find");
            Assert.Equal(new Point(2, 1), Grid.CurrentCellAddress);
            Click(v_box, "Btn_Find");
            Assert.Equal(new Point(2, 1), Grid.CurrentCellAddress);
            Assert.Single(Messages);

            v_text.Text = "";
            Click(v_box, "Btn_Find");
            Assert.Equal(2, Messages.Count);
            Assert.Equal(new Point(2, 1), Grid.CurrentCellAddress);
        }

        [Fact]
        public void Menu_HidesTheColumnUnderTheMouseAndShowsSortOnlyWithIsSort()
        {
            RightClick(1, 0);
            MenuItem("隐藏列").PerformClick();
            Assert.False(Grid.Columns["ColQty"].Visible);
            Assert.True(Grid.Columns["ColCode"].Visible);

            Grid.ContextMenuStrip.Show(Grid, new Point(5, 5));
            Assert.False(MenuItem("排序设置").Available);
            Grid.ContextMenuStrip.Close();
            Grid.IsSort = true;
            Grid.ContextMenuStrip.Show(Grid, new Point(5, 5));
            Assert.True(MenuItem("排序设置").Available);
            Grid.ContextMenuStrip.Close();
        }
    }
}
