/*
 * Creates, queries, deletes and saves records of the Pd_m table, and reads several related views
 * and tables. All database work goes through one CallService instance that the constructor
 * creates. InsertRow builds a one-table DataSet shaped by IniClient with a single seeded row,
 * RetrieveRow loads an existing record from the v_Pd_m view, and SaveData writes Tables[0] back to
 * Pd_m. Most query methods place a raw SQL fragment from the caller straight after where, so the
 * fragment must not be empty. Only SelectGoods adds the current OrgId filter.
 */
using System;
using System.Windows;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace customs_bll
{
    public class PdLogic
    {
        /// <summary>
        /// Every method except IniClient uses this instance for queries, statement execution and
        /// new ids.
        /// </summary>
        private CallService op;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PdLogic()
        {
            op = new CallService();
        }

        #region 

        /// <summary>
        /// Adds the Pd_m editing columns to a table that is passed in. Calling it a second time on
        /// the same table throws, because the column names would be duplicated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public void IniClient(DataTable arg_table)
        {
            arg_table.Columns.Add("TableID", System.Type.GetType("System.Int64"));

            arg_table.Columns.Add("InputTime", System.Type.GetType("System.String"));

            // MakeUser is an Int32 column that is separate from the string column MakeUserId.
            arg_table.Columns.Add("MakeUser", System.Type.GetType("System.Int32"));

            arg_table.Columns.Add("MakeUserId", System.Type.GetType("System.String"));

            arg_table.Columns.Add("LastChgTime", System.Type.GetType("System.String"));

            arg_table.Columns.Add("Div_Lie", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PD_Cstm", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PD_OrgCode", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PD_DcCode", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PD_DcName", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PD_RepCode", System.Type.GetType("System.String"));
            arg_table.Columns.Add("PD_RepName", System.Type.GetType("System.String"));
            arg_table.Columns.Add("SETT_AccNo", System.Type.GetType("System.String"));
            arg_table.Columns.Add("BillNo", System.Type.GetType("System.String"));
            arg_table.Columns.Add("MasterNo", System.Type.GetType("System.String"));
            arg_table.Columns.Add("CtrlName", System.Type.GetType("System.String"));
            // TotalAmount, StoreCode and BrevityCode are Int32 columns, while StoreName, added
            // after them, is a string.
            arg_table.Columns.Add("TotalAmount", System.Type.GetType("System.Int32"));
            arg_table.Columns.Add("StoreCode", System.Type.GetType("System.Int32"));
            arg_table.Columns.Add("BrevityCode", System.Type.GetType("System.Int32"));

            arg_table.Columns.Add("StoreName", System.Type.GetType("System.String"));
            arg_table.Columns.Add("OrgId", System.Type.GetType("System.Int64"));
        }

        /// <summary>
        /// Returns a DataSet with a single table and one row. TableID comes from GetTableId for
        /// Pd_m, and both time columns hold the SQL text getdate(). OrgId and the other fields are
        /// left null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet InsertRow(string arg_type)
        {
            DataSet v_set = new DataSet();

            DataTable v_main = new DataTable();
            IniClient(v_main);
            v_set.Tables.Add(v_main);

            DataRow v_row = v_main.NewRow();
            v_row["TableID"] = op.GetTableId("Pd_m");
            v_row["InputTime"] = "getdate()";
            v_row["LastChgTime"] = "getdate()";
            v_main.Rows.Add(v_row);
            return v_set;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable RetrieveRowList(string arg_where)
        {
            // No OrgId filter is added here, so arg_where is the complete condition.
            string sql = "select * from Pd_m where " + arg_where;

            return op.ReturnDataTable(sql);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable HsList(string arg_where)
        {
            // Reads the v_HsCode view. The caller's fragment is the whole condition.
            string sql = "select * from v_HsCode where  " + arg_where;

            return op.ReturnDataTable(sql);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable CaldazaKu(string arg_where)
        {
            // Reads the v_CaldazaInvt view. The caller's fragment is the whole condition, and no
            // OrgId filter is added.
            string sql = "select * from v_CaldazaInvt"
                + " where " + arg_where;

            return op.ReturnDataTable(sql);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable MivoLixCang(string arg_where)
        {
            // Reads the MivoLixCang table. The caller's fragment is the whole condition.
            string sql = "select * from MivoLixCang"
                + " where " + arg_where;

            return op.ReturnDataTable(sql);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable SelectGoods(string arg_where, string Arg_type)
        {
            // The OrgId condition is joined with and, so arg_where must be a non-empty condition.
            arg_where = arg_where + " and OrgId = " + GlobaVariable.Var.Orgid.ToString();
            string sql = "";
            // When Arg_type is "T", the query groups by every selected column, which collapses
            // identical rows into one. Any other value, including null, returns the rows as they
            // stand in v_Pd_m.
            if (Arg_type == "T")
            {
                sql = "select TableID,StoreCode,StoreName,PD_DcName,PD_RepName from v_Pd_m "
                 + "where " + arg_where + " group by TableID,StoreCode,StoreName,PD_DcName,PD_RepName";
            }
            else
            {
                sql = "select TableID,StoreCode,StoreName,PD_DcName,PD_RepName from v_Pd_m "
                  + "where " + arg_where;
            }
            return op.ReturnDataTable(sql);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public System.Data.DataTable SelectCustomsDetail(string arg_where, string Arg_type)
        {
            // Here arg_where is a column expression, not a condition. It is compared for equality
            // with Arg_type as a quoted literal, with null treated as empty and single quotes
            // doubled. For example, a column col with Arg_type X gives col = 'X'. Hc_CarryCount is
            // negated and returned both as Hc_CarryCount and as Adj_Qty, together with a fixed
            // reason text. Header and detail rows are matched on both TableID and OrgId.
            string sql = "select a.TableID,b.SubTableID=convert(int,b.SubTableID),a.PD_DcName,a.PD_RepName,"
                       + "b.PD_CstmCode,b.PD_GName,b.PD_GNo,b.PD_GoodsMRCode,b.PD_Brief,convert(sql_variant,b.PD_Qty) as PD_Qty,"
                       + "convert(sql_variant,0- convert(float,b.Hc_CarryCount)) as Hc_CarryCount, convert(sql_variant,0-convert(float,b.Hc_CarryCount)) as Adj_Qty,"
                       + "Adj_Reason='库存调整完毕'  from v_Pd_m a,Pd_d b where " + arg_where + " = '" + (Arg_type ?? "").Replace("'", "''") +
                       "' and a.TableID = b.TableID and a.OrgId = b.OrgId";
            return op.ReturnDataTable(sql);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet RetrieveRow(long arg_customid)
        {
            // Reads from the v_Pd_m view rather than Pd_m, and returns only this header table,
            // with no detail table.
            string sql1 = "select * from v_Pd_m where TableID = " + arg_customid.ToString();

            DataSet v_set = new DataSet();
            DataTable dt = op.ReturnDataTable(sql1).Copy();
            v_set.Tables.Add(dt);
            return v_set;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public void DeleRowList(long arg_tableid)
        {
            // Removes only the Pd_d rows that carry the id. The Pd_m row itself stays in place.
            string sql = "delete from Pd_d where TableID = " + arg_tableid.ToString();

            op.ExecuteSql(sql);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="arg_set">需要保存的数据集</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public int SaveData(DataSet arg_set)
        {
            int result = 0;
            // Saves only Tables[0], to Pd_m keyed on TableID. The text that Save returns is run
            // through ExcStr only if it is not empty; otherwise the method returns 0.
            string v_result = op.Save(arg_set.Tables[0], "Pd_m", "TableID");
            if (v_result.Length > 0)
            {
                result = op.ExcStr(v_result);
            }
            return result;
        }
        #endregion
    }
}
