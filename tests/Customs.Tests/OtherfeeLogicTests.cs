/*
 * Tests OtherfeeLogic against the database DatabaseTest provides. It covers new masters, saving
 * with generated bill numbers, reading a master with its status-1 details, deleting, counting by
 * bill number, and CallService's key-column Save. Most tests build their records through
 * SaveRecord.
 */
using System;
using System.Data;
using System.Linq;
using customs_bll;
using Xunit;

namespace Customs.Tests
{
    public class OtherfeeLogicTests : DatabaseTest
    {
        private OtherfeeLogic Logic = new OtherfeeLogic();

        // A new record with two details, Status 1 and 2, saved through SaveData.
        private long SaveRecord(string arg_billno)
        {
            // InsertRow hands back a set whose first table holds the new master and whose second
            // table, for details, starts empty.
            DataSet v_set = Logic.InsertRow();
            DataRow v_main = v_set.Tables[0].Rows[0];
            v_main["Status"] = 1;
            v_main["Bill_No"] = (object)arg_billno ?? DBNull.Value;
            long v_id = (long)v_main["OtherfeeID"];
            // Detail ids come from the master id, so master 1 gets details 11 and 12, with status
            // 1 and 2.
            v_set.Tables[1].Rows.Add(v_id * 10 + 1, v_id, "getdate()", 1, "tester");
            v_set.Tables[1].Rows.Add(v_id * 10 + 2, v_id, "getdate()", 2, "tester");
            // The count of 3 covers the master and its two details.
            Assert.Equal(3, Logic.SaveData(v_set));
            return v_id;
        }

        [Fact]
        public void InsertRow_MakesMasterWithNewIdOrgUserAndServerTime()
        {
            DataSet v_set = Logic.InsertRow();
            DataRow v_row = v_set.Tables[0].Rows[0];
            // Ids are expected to start at 1, with each InsertRow taking the next one even when
            // nothing is saved.
            Assert.Equal(1L, v_row["OtherfeeID"]);
            Assert.Equal(2L, Logic.InsertRow().Tables[0].Rows[0]["OtherfeeID"]);
            Assert.Equal(1L, v_row["OrgId"]);
            Assert.Equal("tester", v_row["LastChgUserId"]);
            Assert.True(Math.Abs(((DateTime)v_row["PayDate_Time"] - DateTime.Now).TotalMinutes) < 1);
            Assert.Equal(0, v_set.Tables[1].Rows.Count);
        }

        [Fact]
        public void SaveData_GivesMissingBillNoANewOneAndKeepsAGivenOne()
        {
            // Generated numbers are OT, today's date as yyyyMMdd and a four-digit counter. The
            // first two saves take 0001 and 0002, while the record given B-7 keeps it.
            string v_prefix = "OT" + DateTime.Now.ToString("yyyyMMdd");
            long v_first = SaveRecord(null);
            long v_second = SaveRecord(null);
            long v_given = SaveRecord("B-7");
            Assert.Equal(v_prefix + "0001", Logic.RetrieveRow(v_first).Tables[0].Rows[0]["Bill_No"]);
            Assert.Equal(v_prefix + "0002", Logic.RetrieveRow(v_second).Tables[0].Rows[0]["Bill_No"]);
            Assert.Equal("B-7", Logic.RetrieveRow(v_given).Tables[0].Rows[0]["Bill_No"]);
        }

        [Fact]
        public void RetrieveRow_GivesMasterAndItsStatus1Details()
        {
            long v_id = SaveRecord("B-1");
            SaveRecord("B-2");
            DataSet v_set = Logic.RetrieveRow(v_id);
            Assert.Equal("Otherfee_m", v_set.Tables[0].TableName);
            Assert.Equal(v_id, v_set.Tables[0].Rows[0]["OtherfeeID"]);
            Assert.Equal(1, v_set.Tables[1].Rows.Count);
            // The status-2 detail is left out, and the other record's details are not mixed in.
            Assert.Equal(v_id * 10 + 1, v_set.Tables[1].Rows[0]["SubTableId"]);
        }

        [Fact]
        public void DeleRowList_DeletesOnlyAStatus1MasterWithItsDetails()
        {
            long v_open = SaveRecord("B-1");
            long v_closed = SaveRecord("B-2");
            // The second record is marked status 2 by SQL, so DeleRowList is expected to leave it
            // in place.
            new CallService().ExecuteSql("update Otherfee_m set Status = 2 where OtherfeeID = " + v_closed);
            Logic.DeleRowList(v_open);
            Logic.DeleRowList(v_closed);
            Assert.Equal(0, Logic.RetrieveRow(v_open).Tables[0].Rows.Count);
            Assert.Equal(1, Logic.RetrieveRow(v_closed).Tables[0].Rows.Count);
            // The record that stays keeps its details.
            Assert.Equal(new object[] { v_closed, v_closed }, new CallService()
                .ReturnDataTable("select OtherfeeID from Otherfee_d").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void Ifexist_CountsRecordsWithTheBillNo()
        {
            SaveRecord("B-1");
            SaveRecord("B-1");
            // A bill number holding a quote is expected to be found as well.
            SaveRecord("O'B");
            Assert.Equal(2, Logic.Ifexist("B-1"));
            Assert.Equal(1, Logic.Ifexist("O'B"));
            Assert.Equal(0, Logic.Ifexist("B-9"));
        }

        [Fact]
        public void Save_UpdatesAndDeletesByTheKeyColumn()
        {
            long v_first = SaveRecord("B-1");
            long v_second = SaveRecord("B-2");
            CallService v_op = new CallService();
            DataTable v_table = v_op.ReturnDataTable("select * from Otherfee_m order by OtherfeeID");
            v_table.Rows[0]["Remark"] = "changed";
            v_table.Rows[1].Delete();
            // One changed row and one deleted row give two affected records through ExcStr.
            Assert.Equal(2, v_op.ExcStr(v_op.Save(v_table, "Otherfee_m", "OtherfeeID")));
            Assert.Equal("changed", Logic.RetrieveRow(v_first).Tables[0].Rows[0]["Remark"]);
            Assert.Equal(0, Logic.RetrieveRow(v_second).Tables[0].Rows.Count);
        }
    }
}
