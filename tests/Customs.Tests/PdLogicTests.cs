/*
 * Tests PdLogic against the database DatabaseTest provides. It covers creating and saving Pd_m
 * rows, the lists read with a caller's condition, goods selection, and deleting a record's Pd_d
 * details. SaveStore builds one store row with fixed Dc and Rep names for these checks.
 */
using System.Data;
using customs_bll;
using Xunit;

namespace Customs.Tests
{
    public class PdLogicTests : DatabaseTest
    {
        private PdLogic Logic = new PdLogic();

        private long SaveStore(int arg_code, string arg_name, long arg_org)
        {
            // InsertRow with an empty argument gives the new row in the first table, and SaveData
            // should report one row stored.
            DataSet v_set = Logic.InsertRow("");
            DataRow v_row = v_set.Tables[0].Rows[0];
            v_row["StoreCode"] = arg_code;
            v_row["StoreName"] = arg_name;
            v_row["PD_DcName"] = "Dc";
            v_row["PD_RepName"] = "Rep";
            v_row["OrgId"] = arg_org;
            Assert.Equal(1, Logic.SaveData(v_set));
            return (long)v_row["TableID"];
        }

        [Fact]
        public void InsertRowAndSaveData_StoreANewPdRow()
        {
            long v_id = SaveStore(7, "North", 1);
            // The next InsertRow is expected to take the following TableID, and InputTime to hold
            // the text getdate().
            Assert.Equal(v_id + 1, Logic.InsertRow("").Tables[0].Rows[0]["TableID"]);
            DataTable v_table = Logic.RetrieveRow(v_id).Tables[0];
            Assert.Equal("North", v_table.Rows[0]["StoreName"]);
            Assert.Equal("getdate()", v_table.Rows[0]["InputTime"]);
        }

        [Fact]
        public void RetrieveRowList_GivesTheRowsOfTheCondition()
        {
            SaveStore(1, "A", 1);
            SaveStore(2, "B", 2);
            // The condition picks the rows: only store A has OrgId 1.
            DataTable v_table = Logic.RetrieveRowList("OrgId = 1");
            Assert.Equal(1, v_table.Rows.Count);
            Assert.Equal("A", v_table.Rows[0]["StoreName"]);
        }

        [Fact]
        public void Lists_GiveTheRowsOfTheCondition()
        {
            CallService v_op = new CallService();
            foreach (string v_table in new[] { "v_HsCode", "v_CaldazaInvt", "MivoLixCang" })
            {
                // The same two rows go into all three sources, so each list method has rows to
                // find whichever source it reads.
                v_op.ExecuteSql("insert into " + v_table + " (Code, Name, OrgId) values ('01', 'One', 1);"
                    + "insert into " + v_table + " (Code, Name, OrgId) values ('02', 'Two', 2)");
            }
            Assert.Equal("One", Logic.HsList("OrgId = 1").Rows[0]["Name"]);
            Assert.Equal("Two", Logic.CaldazaKu("Code = '02'").Rows[0]["Name"]);
            Assert.Equal(2, Logic.MivoLixCang("1 = 1").Rows.Count);
        }

        [Fact]
        public void SelectGoods_GivesTheOrganisationsGoodsGroupedOrPlain()
        {
            SaveStore(1, "A", 1);
            SaveStore(2, "B", 1);
            SaveStore(3, "C", 2);
            foreach (string v_type in new[] { "T", "" })
            {
                // Both the T type and an empty one are expected to give the two stores with code
                // below 3, in five columns, with Rep in the first row.
                DataTable v_table = Logic.SelectGoods("StoreCode < 3", v_type);
                Assert.Equal(2, v_table.Rows.Count);
                Assert.Equal(5, v_table.Columns.Count);
                Assert.Equal("Rep", v_table.Rows[0]["PD_RepName"]);
            }
        }

        [Fact]
        public void DeleRowList_DeletesTheRecordsDetails()
        {
            CallService v_op = new CallService();
            v_op.ExecuteSql("insert into Pd_d (SubTableID, TableID, OrgId) values (1, 5, 1);"
                + "insert into Pd_d (SubTableID, TableID, OrgId) values (2, 5, 1);"
                + "insert into Pd_d (SubTableID, TableID, OrgId) values (3, 6, 1)");
            // Only the two details of TableID 5 go; the one belonging to record 6 stays.
            Logic.DeleRowList(5);
            DataTable v_left = v_op.ReturnDataTable("select * from Pd_d");
            Assert.Equal(1, v_left.Rows.Count);
            Assert.Equal(6L, v_left.Rows[0]["TableID"]);
        }
    }
}
