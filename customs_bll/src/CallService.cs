using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text;

namespace customs_bll
{
    /// <summary>
    /// 数据访问: 连接字符串及其 providerName 取自主程序配置文件 connectionStrings 中的 "customs"
    /// </summary>
    public class CallService
    {
        private DbProviderFactory Factory;
        private string ConnStr;
        // Save 产生的参数, 保留至 ExcStr 执行
        private List<KeyValuePair<string, object>> SaveParams = new List<KeyValuePair<string, object>>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CallService()
        {
            ConnectionStringSettings v_setting = ConfigurationManager.ConnectionStrings["customs"];
            Factory = DbProviderFactories.GetFactory(v_setting.ProviderName);
            ConnStr = v_setting.ConnectionString;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private DbCommand NewCommand(DbConnection arg_conn, string arg_sql)
        {
            DbCommand v_cmd = arg_conn.CreateCommand();
            v_cmd.CommandText = arg_sql;
            return v_cmd;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void AddParam(DbCommand arg_cmd, string arg_name, object arg_value)
        {
            DbParameter v_param = arg_cmd.CreateParameter();
            v_param.ParameterName = arg_name;
            v_param.Value = arg_value ?? DBNull.Value;
            arg_cmd.Parameters.Add(v_param);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private DbConnection Open()
        {
            DbConnection v_conn = Factory.CreateConnection();
            v_conn.ConnectionString = ConnStr;
            v_conn.Open();
            return v_conn;
        }

        /// <summary>
        /// 数据库服务器时间
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DateTime GetServerDate()
        {
            using (DbConnection v_conn = Open())
            {
                return Convert.ToDateTime(NewCommand(v_conn, "select getdate()").ExecuteScalar());
            }
        }

        /// <summary>
        /// 取表的下一个ID, 记录在 sys_tableid 中
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public long GetTableId(string arg_tablename)
        {
            using (DbConnection v_conn = Open())
            using (DbTransaction v_tran = v_conn.BeginTransaction())
            {
                DbCommand v_cmd = NewCommand(v_conn, "update sys_tableid set MaxId = MaxId + 1 where TableName = @name");
                v_cmd.Transaction = v_tran;
                AddParam(v_cmd, "@name", arg_tablename);
                if (v_cmd.ExecuteNonQuery() == 0)
                {
                    v_cmd.CommandText = "insert into sys_tableid (TableName, MaxId) values (@name, 1)";
                    v_cmd.ExecuteNonQuery();
                }
                v_cmd.CommandText = "select MaxId from sys_tableid where TableName = @name";
                long v_id = Convert.ToInt64(v_cmd.ExecuteScalar());
                v_tran.Commit();
                return v_id;
            }
        }

        /// <summary>
        /// 新单号: 前缀 + 服务器日期 + 当日流水号, 如 OT + yyyyMMdd + 0001
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public string GetBillNo(string arg_prefix)
        {
            string v_day = arg_prefix + GetServerDate().ToString("yyyyMMdd");
            return v_day + GetTableId(v_day).ToString("0000");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataTable ReturnDataTable(string arg_sql)
        {
            return ReturnDataSet(arg_sql).Tables[0];
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DataSet ReturnDataSet(string arg_sql)
        {
            DataSet v_set = new DataSet();
            using (DbConnection v_conn = Open())
            {
                DbDataAdapter v_adapter = Factory.CreateDataAdapter();
                v_adapter.SelectCommand = NewCommand(v_conn, arg_sql);
                v_adapter.Fill(v_set);
            }
            return v_set;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public void ExecuteSql(string arg_sql)
        {
            using (DbConnection v_conn = Open())
            {
                NewCommand(v_conn, arg_sql).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 生成表中新增, 修改, 删除行的 insert, update, delete 语句, 以 arg_key 为主键;
        /// 值作为参数保留至 ExcStr, 参数名不重复, 多次 Save 的结果可以相连
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public string Save(DataTable arg_table, string arg_tablename, string arg_key)
        {
            StringBuilder v_sql = new StringBuilder();
            foreach (DataRow v_row in arg_table.Rows)
            {
                if (v_row.RowState == DataRowState.Added)
                {
                    List<string> v_cols = new List<string>();
                    List<string> v_values = new List<string>();
                    foreach (DataColumn v_col in arg_table.Columns)
                    {
                        v_cols.Add(v_col.ColumnName);
                        v_values.Add(KeepParam(v_row[v_col]));
                    }
                    v_sql.Append("insert into " + arg_tablename + " (" + string.Join(",", v_cols)
                        + ") values (" + string.Join(",", v_values) + ");");
                }
                else if (v_row.RowState == DataRowState.Modified)
                {
                    List<string> v_sets = new List<string>();
                    foreach (DataColumn v_col in arg_table.Columns)
                    {
                        if (v_col.ColumnName != arg_key)
                        {
                            v_sets.Add(v_col.ColumnName + " = " + KeepParam(v_row[v_col]));
                        }
                    }
                    v_sql.Append("update " + arg_tablename + " set " + string.Join(",", v_sets) + " where "
                        + arg_key + " = " + KeepParam(v_row[arg_key, DataRowVersion.Original]) + ";");
                }
                else if (v_row.RowState == DataRowState.Deleted)
                {
                    v_sql.Append("delete from " + arg_tablename + " where "
                        + arg_key + " = " + KeepParam(v_row[arg_key, DataRowVersion.Original]) + ";");
                }
            }
            return v_sql.ToString();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private string KeepParam(object arg_value)
        {
            string v_name = "@p" + SaveParams.Count.ToString();
            SaveParams.Add(new KeyValuePair<string, object>(v_name, arg_value));
            return v_name;
        }

        /// <summary>
        /// 在一个事务中执行 Save 产生的语句及其参数, 返回影响行数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public int ExcStr(string arg_sql)
        {
            try
            {
                using (DbConnection v_conn = Open())
                using (DbTransaction v_tran = v_conn.BeginTransaction())
                {
                    DbCommand v_cmd = NewCommand(v_conn, arg_sql);
                    v_cmd.Transaction = v_tran;
                    foreach (KeyValuePair<string, object> v_param in SaveParams)
                    {
                        AddParam(v_cmd, v_param.Key, v_param.Value);
                    }
                    int v_count = v_cmd.ExecuteNonQuery();
                    v_tran.Commit();
                    return v_count;
                }
            }
            finally
            {
                SaveParams.Clear();
            }
        }
    }
}
