using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace Customs.Tests
{
    // FrmSetSort and FrmSetCol, through their own buttons, and what the grid reads of their files.
    public class GridSettingsTests : GridTest
    {
        private T ShowDialogForm<T>(T arg_form) where T : Form
        {
            arg_form.Show();
            Application.DoEvents();
            return arg_form;
        }

        private static void MoveUp(MyDataGridView arg_list, int arg_row)
        {
            arg_list.CurrentCell = arg_list["ColText", arg_row];
            Click(arg_list.FindForm(), "Btn_Up");
        }

        [Fact]
        public void FrmSetSort_AppliesAndSavesTheSortThatColSortReturns()
        {
            FrmSetSort v_form = ShowDialogForm(new FrmSetSort(Grid));
            v_form.MainList["selec", 1].Value = "1";
            v_form.MainList["Type", 1].Value = "1";
            v_form.MainList["selec", 2].Value = "1";
            MoveUp(v_form.MainList, 2);
            Click(v_form, "Btn_Ok");

            Assert.Equal("Code Asc,Qty Desc", Table.DefaultView.Sort);
            Assert.Equal("", Grid.ColSort());
            Grid.IsSort = true;
            Assert.Equal(" order by Code Asc,Qty Desc", Grid.ColSort());
        }

        // The list opens with the caret on the first row's 选择; leaving it keeps the saved tick.
        [Fact]
        public void FrmSetSort_KeepsASavedTickThatTheCaretPasses()
        {
            FrmSetSort v_form = ShowDialogForm(new FrmSetSort(Grid));
            v_form.MainList["selec", 0].Value = "1";
            Click(v_form, "Btn_Ok");
            v_form = ShowDialogForm(new FrmSetSort(Grid));
            Assert.Equal(new Point(0, 0), v_form.MainList.CurrentCellAddress);
            Assert.Equal(true, v_form.MainList["selec", 0].EditedFormattedValue);
            v_form.MainList.CurrentCell = v_form.MainList["ColText", 1];
            Click(v_form, "Btn_Ok");

            Assert.Empty(Messages);
            Grid.IsSort = true;
            Assert.Equal(" order by Name Asc", Grid.ColSort());
        }

        // After 上移 the caret sits on the 选择 of the row below; a second 上移 re-sorts the list
        // under it, and the tick of the row that moves there stays.
        [Fact]
        public void FrmSetSort_KeepsTicksWhenARowMovesTwice()
        {
            FrmSetSort v_form = ShowDialogForm(new FrmSetSort(Grid));
            v_form.MainList["selec", 2].Value = "1";
            MoveUp(v_form.MainList, 2);
            Click(v_form, "Btn_Up");
            Click(v_form, "Btn_Ok");

            Grid.IsSort = true;
            Assert.Equal(" order by Code Asc", Grid.ColSort());
        }

        // A cell left in edit as the sort is applied keeps its own row.
        [Fact]
        public void FrmSetSort_LeavesAnEditedCellInItsRow()
        {
            Grid.CurrentCell = Grid["ColName", 0];
            Grid.BeginEdit(true);
            FrmSetSort v_form = ShowDialogForm(new FrmSetSort(Grid));
            v_form.MainList["selec", 1].Value = "1";
            v_form.MainList["Type", 1].Value = "1";
            Click(v_form, "Btn_Ok");

            Assert.Equal("Qty Desc", Table.DefaultView.Sort);
            Assert.Equal(new object[] { "b", "a", "c" }, Table.Rows.Cast<DataRow>().Select(r => r["Name"]));
        }

        // 降序 ticked with a click, then 确定 by its mnemonic, Alt+O.
        [Fact]
        public void FrmSetSort_TakesAnOpenTickOnTheMnemonic()
        {
            FrmSetSort v_form = ShowDialogForm(new FrmSetSort(Grid));
            v_form.MainList["selec", 1].Value = "1";
            ClickCell(v_form.MainList, "Type", 1);
            typeof(Control).GetMethod("ProcessMnemonic", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(v_form, new object[] { 'o' });
            Application.DoEvents();

            Assert.Equal("Qty Desc", Table.DefaultView.Sort);
        }

        [Fact]
        public void FrmSetSort_RefusesNoColumn()
        {
            FrmSetSort v_form = ShowDialogForm(new FrmSetSort(Grid));
            Click(v_form, "Btn_Ok");

            Assert.Equal(new[] { "提示信息" }, Messages);
            Assert.Equal("", Table.DefaultView.Sort);
            Assert.True(v_form.Visible);
            Grid.IsSort = true;
            Assert.Equal("", Grid.ColSort());
        }

        [Fact]
        public void FrmSetCol_SavesWhatSetColApplies()
        {
            Grid.Columns["Sel"].HeaderText = "选择";
            FrmSetCol v_form = ShowDialogForm(new FrmSetCol(Grid));
            MyDataGridView v_list = (MyDataGridView)v_form.Controls.Find("MainList", true)[0];
            v_list["ColVisible", 0].Value = "0";
            // The third column to the top, then the fourth: an order that collection-order
            // assignment misses.
            foreach (int v_row in new[] { 2, 1, 3, 2, 1 }) MoveUp(v_list, v_row);
            Click(v_form, "Btn_Ok");

            Assert.Equal(new[] { "提示" }, Messages);
            Grid.SetCol();
            Assert.False(Grid.Columns["ColName"].Visible);
            Assert.True(Grid.Columns["ColCode"].Visible);
            Assert.Equal(new[] { "Sel", "ColCode", "ColName", "ColQty" },
                Grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name));
            v_list = (MyDataGridView)ShowDialogForm(new FrmSetCol(Grid)).Controls.Find("MainList", true)[0];
            Assert.Equal("ColCode", v_list["ColName", 1].Value);
            Assert.Equal(false, v_list["ColVisible", 2].Value);
        }
    }
}
