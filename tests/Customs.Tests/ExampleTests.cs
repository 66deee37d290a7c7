/*
 * Drives the FrmPd window end to end against a fresh database. Three Pd_m rows across two
 * organisations are stored, and the form is expected to list organisation 1's two rows. A
 * condition picked in FrmSetFilter should then narrow the list to one.
 */
using System.Data;
using System.Windows.Forms;
using customs_bll;
using Example;
using MyControls;
using Xunit;

namespace Customs.Tests
{
    public class ExampleTests : GridTest
    {
        [Fact]
        public void FrmPd_ShowsTheOrganisationsRecordsAndQueryNarrowsThem()
        {
            DatabaseTest.NewDatabase();
            new CallService().ExecuteSql("insert into Pd_m (TableID, StoreName, OrgId) values (1, 'North', 1);"
                + "insert into Pd_m (TableID, StoreName, OrgId) values (2, 'South', 1);"
                + "insert into Pd_m (TableID, StoreName, OrgId) values (3, 'Other', 2)");
            FrmPd v_form = new FrmPd();
            v_form.Show();
            Application.DoEvents();
            Assert.Equal(2, ((DataTable)v_form.Grid.DataSource).Rows.Count);

            // FrmSetFilter opens modally from Btn_Query, so its steps run from the host timer
            // inside that dialog. The condition picks 仓库名称 and types South.
            OnNextTick = () =>
            {
                FrmSetFilter v_filter = Open<FrmSetFilter>();
                Click(v_filter, "Btn_Add");
                Pick(v_filter.MainList, "ColText", 0, "仓库名称", 0);
                v_filter.MainList.CurrentCell = v_filter.MainList["Value", 0];
                ((DataWindow)v_filter.MainList.EditingControl).Text = "South";
                Click(v_filter, "Btn_Ok");
            };
            Click(v_form, "Btn_Query");
            DataTable v_table = (DataTable)v_form.Grid.DataSource;
            Assert.Equal(1, v_table.Rows.Count);
            Assert.Equal(2L, v_table.Rows[0]["TableID"]);
        }
    }
}
