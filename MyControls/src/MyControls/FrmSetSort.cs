/*
 * Lets the user choose which columns of another DataGridView to sort by, in what priority and
 * direction, and applies the result as the sort of that grid's bound DataTable view. Load reads
 * the saved XML table for this grid if it exists, or else builds a new table from the grid's
 * visible, headed columns. Up and Down swap the Order values of adjacent rows; because the list's
 * view is sorted by Order, the row moves. OK turns the checked rows into a sort string, saves the
 * table and applies the sort. Restore deletes the file, so the defaults are rebuilt when the
 * dialog is next opened.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace MyControls
{
    public partial class FrmSetSort : Form
    {
        DataGridView MyView;
        /// <summary>
        /// One row per candidate column: selec 1 means include it, Type 1 means descending, ColName
        /// is the sort key and Order is the priority.
        /// </summary>
        DataTable Mytable=new DataTable("SortData");
        string FilePath = Application.StartupPath + @"\AutoSetup\GridView";
        string FileName = "";
        public FrmSetSort(DataGridView argView)
        {
            InitializeComponent();
            MyView = argView;
            // The name joins the form name and the grid name, e.g. form FrmMain and grid Grid1
            // give GridView\FrmMainGrid1.xml. FindForm must return a form, so the grid has to be
            // placed on one already.
            FileName = FilePath + @"\" + argView.FindForm().Name + argView.Name + ".xml";
        }

        private void FrmSetSort_Load(object sender, EventArgs e)
        {
            if (File.Exists(FileName))
            {
                // The file is written with its schema in Btn_Ok_Click, so ReadXml restores both
                // the columns and the rows.
                Mytable.ReadXml(FileName);
            }
            else
            {
                CreateTable(Mytable);
            }
            MainList.AutoGenerateColumns = false;
            MainList.DataSource = Mytable;
            // Sorting the view by Order is what makes swapping Order values in MoveUp and MoveDown
            // reorder the rows on screen.
            Mytable.DefaultView.Sort = "Order";
        }

        //定义参数表结构
        private void CreateTable(DataTable arg_table)
        {
            string ColHeader = "";
            string ColName = "";
            int ColOrder = 0;
            // These names match the DataPropertyName of the designer columns; the descending
            // checkbox binds to Type.
            arg_table.Columns.Add("selec", Type.GetType("System.Int32"));
            arg_table.Columns.Add("ColText", Type.GetType("System.String"));
            arg_table.Columns.Add("ColName", Type.GetType("System.String"));
            arg_table.Columns.Add("Asc", Type.GetType("System.Int32"));
            arg_table.Columns.Add("Order", Type.GetType("System.Int32"));
            arg_table.Columns.Add("Type", Type.GetType("System.Int32"));
            foreach (DataGridViewColumn item in MyView.Columns)
            {
                ColHeader = item.HeaderText;
                ColName = item.DataPropertyName;
                // The starting priority is the on-screen column position. Skipped columns leave
                // gaps in Order, which is harmless because only the relative order matters.
                ColOrder = item.DisplayIndex;
                if (item.Visible && ColHeader != "")
                {
                    DataRow Myrow = arg_table.NewRow();
                    Myrow["selec"] = 0;
                    Myrow["ColText"] = ColHeader;
                    Myrow["ColName"] = ColName;
                    Myrow["Type"] = 0;
                    Myrow["Order"] = ColOrder;
                    Mytable.Rows.Add(Myrow);
                }
            }
        }

        private void Btn_Ok_Click(object sender, EventArgs e)
        {
            string SortValue = "";
            try
            {
                // Only checked rows are used, and they are taken in priority order.
                DataRow[] rows = Mytable.Select("selec = 1", "Order");
                if (rows.Length == 0)
                {
                    MessageBox.Show("没有选择列,排序设置无效!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                foreach (DataRow row in rows)
                {
                    string Sort = row["Type"].ToString();
                    if (Sort == "1")
                    {
                        Sort = " Desc";
                    }
                    else
                    {
                        Sort = " Asc";
                    }
                    // For example, Code with Type 1 followed by Date with Type 0 builds "Code
                    // Desc,Date Asc".
                    if (SortValue == "")
                    {
                        SortValue = row["ColName"].ToString() + Sort;
                    }
                    else
                    {
                        SortValue += "," + row["ColName"].ToString() + Sort;
                    }
                }
                {
                    DirectoryInfo df = new DirectoryInfo(FilePath);
                    if (!df.Exists)
                    {
                        df.Create();
                    }
                    // The settings are saved before the target grid is touched, so an error below
                    // still leaves them saved.
                    Mytable.WriteXml(FileName, XmlWriteMode.WriteSchema);
                    // The target grid must be bound directly to a DataTable. Otherwise dt is null,
                    // the next use throws, and the catch below reports the error.
                    DataTable dt = MyView.DataSource as DataTable;
                    // An edit left open in the grid ends first; Mono would commit it by row index
                    // into whatever row the sort puts there.
                    MyView.EndEdit();
                    dt.DefaultView.Sort = SortValue;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存排序失败，原因:" + ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        private void MainList_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            using (SolidBrush B = new SolidBrush(Color.Black))
            {
                // Draws a 1-based row number in the row header, 10 px right and 6 px down from the
                // row corner, using the grid font if the row has none.
                e.Graphics.DrawString((e.RowIndex + 1).ToString(), (e.InheritedRowStyle.Font ?? MainList.Font), B, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 6);
            }
        }

        private void Btn_Retstore_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定要恢复默认的排序设置方案?", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (File.Exists(FileName))
                {
                    // With no file, the next Load rebuilds the defaults through CreateTable. This
                    // dialog closes because its table still holds the old settings.
                    File.Delete(FileName);
                    MessageBox.Show("恢复成功,重新打开窗口生效!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
                else
                {
                    MessageBox.Show("找不到排序设置方案,无需设置!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Btn_Up_Click(object sender, EventArgs e)
        {
            MoveUp();
        }

        private void Btn_Down_Click(object sender, EventArgs e)
        {
            MoveDown();
        }

        //重新设置表格的序号
        private void SetOrder()
        {
            for (int i = 0; i < MainList.RowCount; i++)
            {
                // Renumbers Order 0 to n-1 following the rows as currently displayed.
                MainList["Order", i].Value = i;
            }
        }

        //取得表格中DataTable的行索引,并将其放置在DataRow中
        private void MoveUp()
        {
            int nowInx = MainList.CurrentRow.Index;
            // The view is sorted, so the grid index can differ from the table index. DataBoundItem
            // gives the actual DataRow.
            DataRow CurRow = ((DataRowView)MainList.Rows[nowInx].DataBoundItem).Row;
            string CurOrder = CurRow["Order"].ToString();

            int preInx = nowInx - 1;
            if (preInx > -1)
            {
                DataRow PreRow = ((DataRowView)MainList.Rows[preInx].DataBoundItem).Row;
                string PreOrder = PreRow["Order"].ToString();
                //排序值互换
                PreRow["Order"] = CurOrder;
                CurRow["Order"] = PreOrder;
                // Committing the edits lets the sorted view reposition the rows.
                CurRow.EndEdit();
                PreRow.EndEdit();
            }
        }

        //取得表格中DataTable的行索引,并将其放置在DataRow中
        private void MoveDown()
        {
            int nowInx = MainList.CurrentRow.Index;
            DataRow CurRow = ((DataRowView)MainList.Rows[nowInx].DataBoundItem).Row;
            string CurOrder = CurRow["Order"].ToString();

            int nextInx = nowInx + 1;
            // On the last row there is no row below, so nothing changes.
            if (nextInx < MainList.Rows.Count)
            {
                DataRow NextRow = ((DataRowView)MainList.Rows[nextInx].DataBoundItem).Row;
                string NextOrder = NextRow["Order"].ToString();

                //排序值互换
                NextRow["Order"] = CurOrder;
                CurRow["Order"] = NextOrder;
                CurRow.EndEdit();
                NextRow.EndEdit();
            }
        }
    }
}
