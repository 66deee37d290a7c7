/*
 * Creates, loads, deletes and saves fee records that span a master table Otherfee_m and a detail
 * table Otherfee_d, and runs list and summary queries over them. All database work goes through
 * one CallService instance that the constructor creates. InsertRow and RetrieveRow both return a
 * DataSet with the master table first and the detail table second, and SaveData depends on that
 * order because it reads Tables[0] as the master and Tables[1] as the detail. The list and summary
 * queries add the current OrgId from GlobaVariable.Var to the caller's where fragment, so a caller
 * supplies either nothing or conditions that begin with a connector such as and.
 */
using System;
using System.Windows;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace customs_bll
{
    public class OtherfeeLogic
    {
        /// <summary>
        /// Every method that touches the database uses this instance for queries, statement
        /// execution, new ids, bill numbers and server time.
        /// </summary>
        private CallService Op;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OtherfeeLogic()
        {
            Op = new CallService();
        }

        /// <summary>
        /// Adds the master columns to a table that is passed in. Calling it twice on the same table
        /// makes Columns.Add throw DuplicateNameException. Each date appears twice: once as a
        /// DateTime column, such as PayDate_Time, and once as a string column, such as Pay_Date.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public void IniOtherfee_m(DataTable arg_table)
        {
            arg_table.Columns.Add("OtherfeeID", System.Type.GetType("System.Int64"));
            arg_table.Columns.Add("InputTime", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PayDate_Time", System.Type.GetType("System.DateTime"));
            arg_table.Columns.Add("MasterDate_Time", System.Type.GetType("System.DateTime"));
            arg_table.Columns.Add("HisNum", System.Type.GetType("System.Int32"));
            arg_table.Columns.Add("Status", System.Type.GetType("System.Int32"));
            arg_table.Columns.Add("LastChgUserId", System.Type.GetType("System.String"));
            arg_table.Columns.Add("ExchangePrice", System.Type.GetType("System.String"));
            arg_table.Columns.Add("HisCame", System.Type.GetType("System.String"));
            arg_table.Columns.Add("HisBack", System.Type.GetType("System.String"));
            arg_table.Columns.Add("LastChgTime", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Div_Lie", System.Type.GetType("System.String"));
            arg_table.Columns.Add("OtherfeeNo", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Bill_No", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Pay_Date", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Master_Date", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Master_No", System.Type.GetType("System.String"));
            arg_table.Columns.Add("HisBackDate", System.Type.GetType("System.String"));
            arg_table.Columns.Add("HisCameDate", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Remark", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PrintCount", System.Type.GetType("System.Int32"));
            arg_table.Columns.Add("OrgId", System.Type.GetType("System.Int64"));

        }
        /// <summary>
        /// Defines only the key, the parent link and bookkeeping columns. None of the fee columns
        /// that the queries below sum from Otherfee_d are defined here, so a new set starts with an
        /// empty detail table that has no fee fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public void IniOtherfee_d(DataTable arg_table)
        {
            arg_table.Columns.Add("SubTableId", System.Type.GetType("System.Int64"));
            // Links a detail row to its master row through the OtherfeeID column that
            // IniOtherfee_m defines.
            arg_table.Columns.Add("OtherfeeID", System.Type.GetType("System.Int64"));
            arg_table.Columns.Add("InputTime", System.Type.GetType("System.String"));
            arg_table.Columns.Add("Status", System.Type.GetType("System.Int32"));
            arg_table.Columns.Add("MakeUserId", System.Type.GetType("System.String"));
        }
        /// <summary>
        /// Returns a new DataSet whose tables are unnamed: a master table holding one seeded row,
        /// followed by an empty detail table. This is the order SaveData expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet InsertRow()
        {
            // Reads the server time once so that PayDate_Time and MasterDate_Time receive the same
            // timestamp: a four-digit year, two-digit month and day, and a 24-hour time with
            // seconds.
            string v_time = Op.GetServerDate().ToString("yyyy-MM-dd HH:mm:ss");
            DataSet v_set = new DataSet();

            DataTable v_main = new DataTable();
            DataTable v_d1 = new DataTable();
            IniOtherfee_m(v_main);
            IniOtherfee_d(v_d1);
            v_set.Tables.Add(v_main);
            v_set.Tables.Add(v_d1);

            DataRow v_row = v_main.NewRow();
            v_row["OrgId"] = GlobaVariable.Var.Orgid;
            // Assigns the key from GetTableId for Otherfee_m before saving, so the new row already
            // carries its id.
            v_row["OtherfeeID"] = Op.GetTableId("Otherfee_m");
            // The column stores the SQL text getdate() as a string, not an evaluated time.
            // LastChgTime below is set the same way.
            v_row["InputTime"] = "getdate()";
            v_row["LastChgUserId"] = GlobaVariable.Var.Username;
            v_row["PayDate_Time"] = v_time;
            v_row["MasterDate_Time"] = v_time;
            // Pay_Date stores the text of a SQL expression built on the server's GetDate(), not a
            // date computed in C#. Master_Date is given exactly the same text.
            v_row["Pay_Date"] = "Length(datename(year,GetDate())-'2000')" + "+right('0'+"
                + "ltrim(str(0+datename(month,Getdate()))),2)" + "+right('0'+"
                + "ltrim(str(0+datename(day,Getdate()))),2)";
            v_row["LastChgTime"] = "getdate()";
            v_row["Master_Date"] = "Length(datename(year,GetDate())-'2000')" + "+right('0'+"
                + "ltrim(str(0+datename(month,Getdate()))),2)" + "+right('0'+"
                + "ltrim(str(0+datename(day,Getdate()))),2)";
            v_row["HisNum"] = 1;
            v_main.Rows.Add(v_row);
            return v_set;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable RetrieveRowList(string arg_where)
        {
            // The caller's fragment is placed after "where 1 = 1", so it must be empty or start
            // with a connector. The OrgId condition added here limits the rows to the current
            // organization.
            arg_where = arg_where + " and a.OrgId = " + GlobaVariable.Var.Orgid.ToString() ;
            // Each master row is left-joined to two aggregates of its details: b sums the detail
            // rows with Status '1' and c sums those with Status '2'. The output columns combine
            // the aggregate aliases, not raw detail columns. For example, classfee_06 is
            // b.fee04+b.fee05-b.fee07+b.fee14, and b.fee04 is itself
            // sum(abs(fee04)+fee05-fee07+fee14). The sums are not wrapped in isnull, so a master
            // with no matching details still appears, but its fee columns are null.
            string sql = "select a.OtherfeeID,a.Div_Lie,a.Bill_No,a.Pay_Date,a.Master_No,a.Master_Date,"
              + "a.ExchangePrice,a.HisCame,a.HisBack,a.HisNum,a.HisBackDate,a.OrgId,"
              + "User_Name=(select user_name from sys_user where user_id=a.LastChgUserId),"
              + "(b.fee04+b.fee05-b.fee07+b.fee14) as classfee_06,b.fee12 as classfee_28,"
              + "c.fee13 as classfee_31,(b.fee09+b.fee08+b.fee99) as classfee_09,"
              + "(b.fee01+b.fee13+b.fee16-b.fee04-b.fee05+b.fee14) as classfee_04,"
              + "b.fee07 as classfee_07,b.fee99 as classfee_99,b.fee19 as classfee_19,"
              + "(c.fee01+c.fee02+c.fee03+c.fee13+c.fee14+c.fee15) as fee01,(b.fee04+b.fee05) as fee04 "
              + "from Otherfee_m a "
              + "left join (select OtherfeeId,sum(fee09+fee08+fee99) as fee09,sum(abs(fee04)+fee05-fee07+fee14) as fee04,sum(fee07) as fee07,sum(fee99) as fee99,sum(fee12) as fee12,sum(fee19) as fee19,sum(fee01+fee13+fee16-fee04-fee05+fee14) as fee01,sum(fee04+fee05) as fee05 from Otherfee_d where Status = '1' group by OtherfeeId) b on (a.OtherfeeId = b.OtherfeeId) "
              + "left join (select OtherfeeId,sum(fee01+fee02+fee03+fee13+fee14+fee15) as fee01,sum(fee13) as fee13 from Otherfee_d where Status = '2' group by OtherfeeId) c on (a.OtherfeeId = c.OtherfeeId)"
              +" where 1 = 1 "+arg_where + " order by a.Pay_Date";
            return Op.ReturnDataTable(sql);
        }
        /// <summary>
        /// Loads one record by id. It returns the master table named Otherfee_m, followed by that
        /// record's Status '1' detail rows in a table named Otherfee_d, which is the order SaveData
        /// reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet RetrieveRow(long arg_customid)
        {
            string sql1 = "select * from Otherfee_m where OtherfeeID = " + arg_customid.ToString();
            string sql2 = "select * from Otherfee_d where OtherfeeID = " + arg_customid.ToString() + " and Status = '1'";

            DataSet v_set = new DataSet();
            // Copy gives this DataSet tables that it owns, separate from the tables
            // ReturnDataTable returned.
            DataTable dt = Op.ReturnDataTable(sql1).Copy();
            DataTable dt1 = Op.ReturnDataTable(sql2).Copy();
            dt.TableName = "Otherfee_m";
            dt1.TableName = "Otherfee_d";
            v_set.Tables.Add(dt);
            v_set.Tables.Add(dt1);
            return v_set;
        }
        /// <summary>
        /// Deletes both the details and the master of one record in a single batch, but only when
        /// the master has Status '1'. A record in any other status is left as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public void DeleRowList(long arg_feeid)
        {
            string v_sql1 = "delete from Otherfee_d where OtherfeeId = " + arg_feeid.ToString() + " and OtherfeeId in (select OtherfeeId from Otherfee_m where Status = '1')";
            string v_sql2 = "delete from Otherfee_m where OtherfeeId = " + arg_feeid.ToString() + " and Status = '1'";
            // The detail delete runs first because its subquery reads the master's Status. If the
            // master were removed first, that subquery would match nothing.
            Op.ExecuteSql(v_sql1 + ";" + v_sql2);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="arg_set">需要保存的数据集</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public int SaveData(DataSet arg_set)
        {
            int result = 0;
            // A null or empty Bill_No marks the record as new, and it gets a number from GetBillNo
            // with the prefix OT. An existing number is kept. Only the first master row is
            // checked, so Tables[0] must contain at least one row.
            string v_flag = arg_set.Tables[0].Rows[0]["Bill_No"] != DBNull.Value ? arg_set.Tables[0].Rows[0]["Bill_No"].ToString() : "";
            if (v_flag == "")
            {
                arg_set.Tables[0].Rows[0]["Bill_No"] = Op.GetBillNo("OT");
            }
            // Save runs for the master keyed on OtherfeeID, then for the detail keyed on
            // SubTableId, and the two returned strings are joined. They are executed once through
            // ExcStr only if the joined text is not empty. If both strings are empty, nothing runs
            // and the method returns 0.
            string v_result = Op.Save(arg_set.Tables[0], "Otherfee_m", "OtherfeeID");
            v_result += Op.Save(arg_set.Tables[1], "Otherfee_d", "SubTableId");           
            if (v_result.Length > 0)
            {
                result = Op.ExcStr(v_result);
            }
            return result;
        }
        /// <summary>
        /// Counts the master rows that have the given bill number. A null argument is treated as
        /// empty, and single quotes are doubled before the value goes into the literal. The count
        /// covers every OrgId, and 0 means the number is not in use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public int  Ifexist(string arg_Otherfee_no)
        {
            string sql = "select count(*) from Otherfee_m where Bill_No = '" + (arg_Otherfee_no ?? "").Replace("'", "''") + "'";
            return int.Parse(Op.ReturnDataTable(sql).Rows[0][0].ToString());

        }
        /// <summary>
        /// This is an inner join with the Status '1' aggregate, so a master with no Status '1'
        /// details is left out. The fragment follows the join condition directly with no space
        /// between them, so it must begin with a space and a connector. When it is empty, the OrgId
        /// clause supplies its own leading space. Classfee_06 here sums fee09, fee08, fee12 and
        /// fee16, which is a different formula from classfee_06 in RetrieveRowList.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet RushMoney( string arg_where)
        {
            arg_where = arg_where + " and a.OrgId = " + GlobaVariable.Var.Orgid.ToString() ;
            return Op.ReturnDataSet("select a.OtherfeeID,a.Bill_No,a.Pay_Date,a.Master_No,a.Master_Date,a.ExchangePrice,"
              + "b.fee04 as Classfee_01,(b.fee09+b.fee08+b.fee12+b.fee16) as classfee_06,b.fee07 as Classfee_07 "
              + "from Otherfee_m a,(select OtherfeeId,sum(fee09+fee08+fee12+fee16) as fee09, sum(fee04) as fee04,sum(fee07) as fee07 from Otherfee_d where Status = '1' GROUP BY OtherfeeId) b where a.OtherfeeId = b.OtherfeeId" + arg_where + " Order by a.Pay_Date");
        }

        /// <summary>
        /// Totals each record over all of its detail rows regardless of Status. Both b and c group
        /// Otherfee_d by OtherfeeId and OrgId and are joined on OtherfeeId only, so one row is
        /// produced for each OrgId found among a record's details. Every output is wrapped in
        /// isnull, so a master without details reports zeros. Note that c.fee04 is returned as
        /// fee13, c.fee13 as fee14, and fee15 is c.fee15+c.fee14, which becomes 0 if either part is
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet RetrieveInvSum( string arg_where)
        {
            arg_where = arg_where + " and a.OrgId = " + GlobaVariable.Var.Orgid.ToString();
            return Op.ReturnDataSet("select a.Bill_No as receipt_no,a.Pay_Date as report_date,isnull(c.fee01,0) as fee01,"
                 + "isnull(b.fee04,0) as fee04,isnull(b.fee05,0) as fee05,isnull(b.fee09,0) as fee09,isnull(b.fee07,0) as fee07,"
                 + "isnull(c.fee02,0) as fee02,isnull(c.fee03,0) as fee03,isnull(c.fee04,0) as fee13,isnull(c.fee13,0) as fee14,"
                 + "isnull(c.fee15+c.fee14,0) as fee15,isnull(b.classfee_08,0)+isnull(b.classfee_cm,0) as total08cm,isnull(b.classfee_09,0)+isnull(b.classfee_hc,0)+isnull(b.classfee_sj,0) as total09hcsj,"
                 + "isnull(b.classfee_98,0) as total98,isnull(b.classfee_cn,0) as totalcn,isnull(b.classfee_hd,0) as hanldingsum,isnull(c.classfee_mc,0) as manangesum,isnull(c.classfee_cc,0) as usesum "
                 + "from Otherfee_m a left join (select OtherfeeId,max(Div_Lie) as Div_Lie ,OrgId,sum(fee04) as fee04,sum(fee05) as fee05,sum(fee09) as fee09,sum(fee07) as fee07,"
                 + "sum(classfee_08) as classfee_08,sum(classfee_cm) as classfee_cm,sum(classfee_09) as classfee_09,sum(classfee_hc) as classfee_hc,sum(classfee_sj) as classfee_sj,"
                 + "sum(classfee_98) as classfee_98,sum(classfee_cn) as classfee_cn,sum(classfee_hd) as classfee_hd from Otherfee_d GROUP BY OtherfeeId,OrgId) b on (a.OtherfeeId = b.OtherfeeId) "
                 + "left join (select OtherfeeId,max(Div_Lie) as Div_Lie ,OrgId,sum(fee01) as fee01,sum(fee02) as fee02,sum(fee03) as fee03,sum(fee04) as fee04,"
                 + "sum(fee13) as fee13,sum(fee14) as fee14,sum(fee15) as fee15,sum(classfee_mc) as classfee_mc,sum(classfee_cc) as classfee_cc from Otherfee_d GROUP BY OtherfeeId,OrgId) c on (a.OtherfeeId = c.OtherfeeId) "
                 + "where 1=1 " + arg_where + " order by a.Pay_Date");
        }
        /// <summary>
        /// Runs the same query as RetrieveInvSum, with one extra constant column, Class_St, whose
        /// value is 'P' on every row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet PayInvSum( string arg_where)
        {
            arg_where = arg_where + " and a.OrgId = " + GlobaVariable.Var.Orgid.ToString();
            return Op.ReturnDataSet("select 'P' as Class_St,a.Bill_No as receipt_no,a.Pay_Date as report_date,isnull(c.fee01,0) as fee01,"
                 + "isnull(b.fee04,0) as fee04,isnull(b.fee05,0) as fee05,isnull(b.fee09,0) as fee09,isnull(b.fee07,0) as fee07,"
                 + "isnull(c.fee02,0) as fee02,isnull(c.fee03,0) as fee03,isnull(c.fee04,0) as fee13,isnull(c.fee13,0) as fee14,"
                 + "isnull(c.fee15+c.fee14,0) as fee15,isnull(b.classfee_08,0)+isnull(b.classfee_cm,0) as total08cm,isnull(b.classfee_09,0)+isnull(b.classfee_hc,0)+isnull(b.classfee_sj,0) as total09hcsj,"
                 + "isnull(b.classfee_98,0) as total98,isnull(b.classfee_cn,0) as totalcn,isnull(b.classfee_hd,0) as hanldingsum,isnull(c.classfee_mc,0) as manangesum,isnull(c.classfee_cc,0) as usesum "
                 + "from Otherfee_m a left join (select OtherfeeId,max(Div_Lie) as Div_Lie ,OrgId,sum(fee04) as fee04,sum(fee05) as fee05,sum(fee09) as fee09,sum(fee07) as fee07,"
                 + "sum(classfee_08) as classfee_08,sum(classfee_cm) as classfee_cm,sum(classfee_09) as classfee_09,sum(classfee_hc) as classfee_hc,sum(classfee_sj) as classfee_sj,"
                 + "sum(classfee_98) as classfee_98,sum(classfee_cn) as classfee_cn,sum(classfee_hd) as classfee_hd from Otherfee_d GROUP BY OtherfeeId,OrgId) b on (a.OtherfeeId = b.OtherfeeId) "
                 + "left join (select OtherfeeId,max(Div_Lie) as Div_Lie ,OrgId,sum(fee01) as fee01,sum(fee02) as fee02,sum(fee03) as fee03,sum(fee04) as fee04,"
                 + "sum(fee13) as fee13,sum(fee14) as fee14,sum(fee15) as fee15,sum(classfee_mc) as classfee_mc,sum(classfee_cc) as classfee_cc from Otherfee_d GROUP BY OtherfeeId,OrgId) c on (a.OtherfeeId = c.OtherfeeId) "
                 + "where 1=1 " + arg_where + " order by a.Pay_Date");
        }
    }
}
