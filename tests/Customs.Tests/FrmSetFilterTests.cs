/*
 * Exercises FrmSetFilter over the shared host grid in two ways. Built with Grid and true, it
 * filters the bound table's view and saves its conditions for the next opening; opened modally by
 * Grid.ReturnWhere, it returns a query clause instead. Conditions are built by picking from the
 * DataWindow lists of the column, operator and value cells, and the host rows b 5 x1, a 9 x2 and c
 * 1 y1 give the expected counts.
 */
using System.IO;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace Customs.Tests
{
    public class FrmSetFilterTests : GridTest
    {
        private FrmSetFilter ShowFilter()
        {
            FrmSetFilter v_form = new FrmSetFilter(Grid, true);
            v_form.Show();
            Application.DoEvents();
            return v_form;
        }

        [Fact]
        public void FilterMode_AppliesAndSavesPickedConditionsAndDropsADeletedOne()
        {
            // A cell of the grid is left in edit, as a right-click under Mono leaves it.
            Grid.CurrentCell = Grid["ColName", 0];
            Grid.BeginEdit(true);
            FrmSetFilter v_form = ShowFilter();
            Click(v_form, "Btn_Add");
            Pick(v_form.MainList, "ColText", 0, "数", 0);
            Pick(v_form.MainList, "OperateText", 0, "", 1);
            Pick(v_form.MainList, "Value", 0, "", 0);
            Click(v_form, "Btn_Add");
            Pick(v_form.MainList, "ColText", 1, "名", 0);
            Pick(v_form.MainList, "OperateText", 1, "包", 0);
            Pick(v_form.MainList, "Value", 1, "a", 0);
            Click(v_form, "Btn_Ok");

            // Of the rows b 5, a 9 and c 1, only a 9 has Qty above 5 and a name containing a, so
            // one grid row stays.
            Assert.Equal("Qty>5 and Name like '%a%'", Table.DefaultView.RowFilter);
            Assert.Equal(1, Grid.Rows.Count);
            Assert.Equal(DialogResult.OK, v_form.DialogResult);
            // A second opening reads the saved conditions back, with the operator stored together
            // with its surrounding spaces.
            FrmSetFilter v_next = ShowFilter();
            Assert.Equal(2, v_next.MainList.Rows.Count);
            Assert.Equal("Name", v_next.MainList["ColName", 1].Value);
            Assert.Equal(" like ", v_next.MainList["OperateName", 1].Value);

            v_next.MainList.CurrentCell = v_next.MainList["ColText", 0];
            // Btn_Clear drops the condition of the current row, row 0, so only the Name term is
            // applied and saved.
            Click(v_next, "Btn_Clear");
            Click(v_next, "Btn_Ok");
            Assert.Equal("Name like '%a%'", Table.DefaultView.RowFilter);
            FrmSetFilter v_last = ShowFilter();
            Assert.Equal(1, v_last.MainList.Rows.Count);
            Assert.Equal("Name", v_last.MainList["ColName", 0].Value);
        }

        [Fact]
        public void FilterMode_RefusesABadNumberAndTakesTheCorrectedOne()
        {
            FrmSetFilter v_form = ShowFilter();
            Click(v_form, "Btn_Add");
            Pick(v_form.MainList, "ColText", 0, "数", 0);
            v_form.MainList.CurrentCell = v_form.MainList["Value", 0];
            ((DataWindow)v_form.MainList.EditingControl).Text = "five";
            Click(v_form, "Btn_Ok");

            // The text five in the integer Qty column is refused with a 提示 message. Nothing is
            // applied, the form stays open and no FilterComObj.xml file is written.
            Assert.Equal(new[] { "提示" }, Messages);
            Assert.Equal("", Table.DefaultView.RowFilter);
            Assert.True(v_form.Visible);
            Assert.Empty(Directory.GetFiles(Application.StartupPath, "*FilterComObj.xml", SearchOption.AllDirectories));

            // A click on the value cell reopens its editor for the corrected text, and no further
            // message is expected after Btn_Ok.
            ClickCell(v_form.MainList, "Value", 0);
            ((DataWindow)v_form.MainList.EditingControl).Text = "5";
            Click(v_form, "Btn_Ok");
            Assert.Single(Messages);
            Assert.Equal("Qty=5", Table.DefaultView.RowFilter);
        }

        // A value picked with the mouse from the list of the field's values.
        [Fact]
        public void FilterMode_TakesAValueClickedInTheList()
        {
            FrmSetFilter v_form = ShowFilter();
            Click(v_form, "Btn_Add");
            Pick(v_form.MainList, "ColText", 0, "数", 0);
            ClickCell(v_form.MainList, "Value", 0);
            ClickListRow(v_form, 1);
            Click(v_form, "Btn_Ok");

            // 9 is the Qty of the second host row, matching the list row clicked.
            Assert.Equal("Qty=9", Table.DefaultView.RowFilter);
        }

        // An empty first row is skipped, and the first term built opens with no relation.
        [Fact]
        public void FilterMode_SkipsAnEmptyFirstRow()
        {
            FrmSetFilter v_form = ShowFilter();
            Click(v_form, "Btn_Add");
            Click(v_form, "Btn_Add");
            Pick(v_form.MainList, "ColText", 1, "名", 0);
            v_form.MainList.CurrentCell = v_form.MainList["Value", 1];
            ((DataWindow)v_form.MainList.EditingControl).Text = "c";
            Click(v_form, "Btn_Ok");

            // Typing c with no operator picked gives an equality term on Name, and only the c row
            // matches it.
            Assert.Equal("Name='c'", Table.DefaultView.RowFilter);
            Assert.Equal(1, Grid.Rows.Count);
        }

        [Fact]
        public void ReturnWhere_GivesTheQueryClauseOnOk()
        {
            // ReturnWhere shows the dialog modally, so the picks run from the host timer inside
            // it.
            OnNextTick = () =>
            {
                FrmSetFilter v_form = Open<FrmSetFilter>();
                Click(v_form, "Btn_Add");
                Pick(v_form.MainList, "ColText", 0, "编", 0);
                Pick(v_form.MainList, "OperateText", 0, "不等", 0);
                v_form.MainList.CurrentCell = v_form.MainList["Value", 0];
                ((DataWindow)v_form.MainList.EditingControl).Text = "x'1";
                Click(v_form, "Btn_Ok");
            };
            // The clause opens with and, wraps the term in brackets and doubles the quote in x'1.
            // The view's RowFilter stays empty.
            Assert.Equal(" and (Code<>'x''1')", Grid.ReturnWhere());
            Assert.Equal("", Table.DefaultView.RowFilter);

            // Closing without Btn_Ok gives an empty clause.
            OnNextTick = () => Click(Open<FrmSetFilter>(), "Btn_Close");
            Assert.Equal("", Grid.ReturnWhere());
        }
    }
}
