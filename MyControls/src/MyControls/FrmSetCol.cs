/*
 * Lets a user pick which columns of another DataGridView are shown and in what order, and keeps
 * that choice per grid in an XML file. The constructor takes the target grid and builds the file
 * name from its form and grid names. Load reads that file or, when it is absent, builds a default
 * table from the grid's columns. MainList is bound to the table sorted by Order, the up and down
 * buttons swap Order values between neighbouring rows, and saving writes the table back out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
namespace MyControls
{
    public partial class FrmSetCol : Form
    {
        /// <summary>
        /// The grid being configured; here it is only read, by CreateTable, to build default rows.
        /// </summary>
        private DataGridView MyView;
        private DataTable Mytable = new DataTable("SetCol");
        /// <summary>
        /// Folder under the application's startup directory; Btn_Ok_Click creates it if it does not
        /// exist yet.
        /// </summary>
        private string FilePath = Application.StartupPath + @"\UsrSetting";
        /// <summary>
        /// Filled in by the constructor, which runs before Load, so Load always sees the full path.
        /// </summary>
        private string FileName = "";

        #region 事件
        private void FrmSetCol_Load(object sender, EventArgs e)
        {
            if (File.Exists(FileName))
            {
                // The file was written with its schema, so ReadXml restores the columns and their
                // types as well as the rows.
                Mytable.ReadXml(FileName);
            }
            else
            {
                CreateTable(Mytable);
            }

            //主DataGridView數據源及排序規則
            MainList.AutoGenerateColumns = false;
            MainList.DataSource = Mytable;
            // Because the view is sorted by Order, swapping two Order values in MoveUp or MoveDown
            // makes the grid re-sort and show the rows in their new places.
            Mytable.DefaultView.Sort = "Order";   //按序號排序
        }
        private void Btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                DirectoryInfo MyDirectory = new DirectoryInfo(FilePath);
                if (!MyDirectory.Exists) { MyDirectory.Create(); }
                // WriteSchema stores the column definitions with the data, so the next Load can
                // read the file without calling CreateTable.
                Mytable.WriteXml(FileName, XmlWriteMode.WriteSchema);
                MessageBox.Show("儲存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The dialog closes only after a successful write; on failure it stays open and
                // shows the exception message.
                Close();
            }
            catch (Exception ex) { MessageBox.Show("儲存失敗:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
        }
        private void MainList_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(Color.Black))
            {
                // Draws a 1-based row number inside the row header, 10 and 6 pixels in from the
                // row's top-left corner; row index 0 shows "1".
                e.Graphics.DrawString((e.RowIndex + 1).ToString(), (e.InheritedRowStyle.Font ?? MainList.Font),
                    b, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 6);
            }
        }

        private void Btn_Retstore_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("確定要還原至初始狀態嗎？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (File.Exists(FileName))
                {
                    // With the file gone, the next opening of this dialog falls back to
                    // CreateTable defaults.
                    File.Delete(FileName);
                    MessageBox.Show("已成功移除自訂模板！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                }
                else
                {
                    MessageBox.Show("無自訂模板，您正在使用預設格式！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Btn_Up_Click(object sender, EventArgs e)
        {
            MoveUp();
        }

        private void Btn_Down_Click(object sender, EventArgs e)
        {
            MoveDown();
        }
        #endregion

        #region 建構:正序
        public FrmSetCol(DataGridView argView)
        {
            InitializeComponent();
            MyView = argView;
            //取得檔名
            FileName = FilePath + @"\" + argView.FindForm().Name + argView.Name + @".set";
        }
        #endregion

        #region 建立預設資料表
        private void CreateTable(DataTable arg_table)
        {
            string headerText = "";
            string colName = "";
            int displayIndex = 0;
            arg_table.Columns.Add("ColText", Type.GetType("System.String"));
            arg_table.Columns.Add("ColName", Type.GetType("System.String"));
            arg_table.Columns.Add("ColVisible", Type.GetType("System.Int32"));
            arg_table.Columns.Add("Order", Type.GetType("System.Int32"));
            DataRow dr;
            foreach (DataGridViewColumn col in MyView.Columns)
            {
                headerText = col.HeaderText;
                colName = col.Name;
                displayIndex = col.DisplayIndex;
                // Hidden columns and columns with empty header text get no row. Order copies
                // DisplayIndex, so the values can have gaps, such as 0, 2, 5.
                if (col.Visible && headerText != "")
                {
                    dr = arg_table.NewRow();
                    dr["ColText"] = headerText;
                    dr["ColName"] = colName;
                    dr["ColVisible"] = 1;
                    dr["Order"] = displayIndex;
                    Mytable.Rows.Add(dr);
                }
            }
        }
        #endregion

        #region 順序設定

        //設定順序
        private void SetOrder()
        {
            for (int i = 0; i < MainList.RowCount; i++)
            {
                MainList["Order", i].Value = i;
            }
        }

        //上移
        private void MoveUp()
        {
            //當前行index
            int rowindex = MainList.CurrentRow.Index;
            //當前行的DataRow
            DataRow curdr = ((DataRowView)MainList.Rows[rowindex].DataBoundItem).Row;
            string curNo = curdr["Order"].ToString();
            int UpRow = rowindex - 1;
            // On the first row there is nothing above, so nothing changes.
            if (UpRow > -1)
            {
                //上一行的DataRow
                DataRow Updr = ((DataRowView)MainList.Rows[UpRow].DataBoundItem).Row;
                string UpNo = Updr["Order"].ToString();

                // Only the Order values are swapped, not the rows: if the current row has 3 and
                // the row above has 1, they become 1 and 3.
                Updr["Order"] = curNo;
                curdr["Order"] = UpNo;

                curdr.EndEdit(); Updr.EndEdit();
            }
        }

        //下移
        private void MoveDown()
        {
            //當前行index
            int rowindex = MainList.CurrentRow.Index;
            //當前行的DataRow
            DataRow curdr = ((DataRowView)MainList.Rows[rowindex].DataBoundItem).Row;
            string curNo = curdr["Order"].ToString();
            int DownRow = rowindex + 1;
            // On the last row there is nothing below, so nothing changes.
            if (DownRow < MainList.Rows.Count)
            {
                //下一行的DataRow
                DataRow Downdr = ((DataRowView)MainList.Rows[DownRow].DataBoundItem).Row;
                string DownNo = Downdr["Order"].ToString();

                Downdr["Order"] = curNo;
                curdr["Order"] = DownNo;

                curdr.EndEdit(); Downdr.EndEdit();
            }
        }
        #endregion
    }
}
