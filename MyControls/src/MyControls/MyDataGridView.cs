using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;

namespace MyControls
{
    public class MyDataGridView : DevComponents.DotNetBar.Controls.DataGridViewX
    {
        private IContainer components;
        private System.Windows.Forms.ContextMenuStrip MyContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem ItemHideCol;
        private System.Windows.Forms.ToolStripMenuItem ItemCopy;
        private System.Windows.Forms.ToolStripMenuItem ItemFind;
        private System.Windows.Forms.ToolStripMenuItem ItemSetCol;
        private System.Windows.Forms.ToolStripMenuItem ItemFilter;
        private System.Windows.Forms.ToolStripMenuItem ItemSort;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemFind = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemHideCol = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSetCol = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSort = new System.Windows.Forms.ToolStripMenuItem();
            this.MyContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // MyContextMenuStrip
            // 
            this.MyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemCopy,
            this.ItemFind,
            this.ItemHideCol,
            this.ItemFilter,
            this.ItemSetCol,
            this.ItemSort});
            this.MyContextMenuStrip.Name = "MyContextMenuStrip";
            this.MyContextMenuStrip.Size = new System.Drawing.Size(101, 136);
            this.MyContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.MyContextMenuStrip_Opening);
            // 
            // ItemCopy
            // 
            this.ItemCopy.Name = "ItemCopy";
            this.ItemCopy.Size = new System.Drawing.Size(100, 22);
            this.ItemCopy.Text = "复制";
            this.ItemCopy.Click += new System.EventHandler(this.ItemCopy_Click);
            // 
            // ItemFind
            // 
            this.ItemFind.Name = "ItemFind";
            this.ItemFind.Size = new System.Drawing.Size(100, 22);
            this.ItemFind.Text = "查询";
            this.ItemFind.Click += new System.EventHandler(this.ItemFind_Click);
            // 
            // ItemHideCol
            // 
            this.ItemHideCol.Name = "ItemHideCol";
            this.ItemHideCol.Size = new System.Drawing.Size(100, 22);
            this.ItemHideCol.Text = "隐藏列";
            this.ItemHideCol.Click += new System.EventHandler(this.ItemHideCol_Click);
            // 
            // ItemFilter
            // 
            this.ItemFilter.Name = "ItemFilter";
            this.ItemFilter.Size = new System.Drawing.Size(100, 22);
            this.ItemFilter.Text = "查询数据";
            this.ItemFilter.Click += new System.EventHandler(this.ItemFilter_Click);
            // 
            // ItemSetCol
            // 
            this.ItemSetCol.Name = "ItemSetCol";
            this.ItemSetCol.Size = new System.Drawing.Size(100, 22);
            this.ItemSetCol.Text = "列设置";
            this.ItemSetCol.Click += new System.EventHandler(this.ItemSetCol_Click);
            // 
            // ItemSort
            // 
            this.ItemSort.Name = "ItemSort";
            this.ItemSort.Size = new System.Drawing.Size(100, 22);
            this.ItemSort.Text = "排序设置";
            this.ItemSort.Click += new System.EventHandler(this.ItemSort_Click);
            // 
            // RowTemplate
            // 
            this.RowTemplate.Height = 23;
            this.MyContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        #region 变量
        private int IntX;
        private int IntY;
        private int BgRow;
        private bool KeyShift;
        private bool isSort;
        private bool numno;
        #endregion 变量
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyDataGridView()
        {
            this.BgRow = -1;
            this.selectColName = "";
            this.InitializeComponent();//窗体的初始化

            // Columns come only from code, so the names SetCol looks up stay fixed.
            this.AutoGenerateColumns = false;
            this.AllowUserToOrderColumns = true;//允许拖拽列显示
            this.ContextMenuStrip = MyContextMenuStrip;
            this.GridColor = Color.Silver;
            this.SetStyle(ControlStyles.UserPaint
         | ControlStyles.AllPaintingInWmPaint
         | ControlStyles.OptimizedDoubleBuffer
         | ControlStyles.ResizeRedraw
         | ControlStyles.ContainerControl, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// 是否显示排序菜单
        /// </summary>
        [Browsable(true), DefaultValue(false), Description("是否显示排序菜单")]
        public bool IsSort
        {
            set { isSort = value; }
            get { return isSort; }
        }
        ///<summary>
        /// 是否显示序号
        /// </summary>
        [Description("是否自动产生序号")]
        public bool Numno
        {
            get { return numno; }
            set { numno = value; }
        }

        private string selectColName;
        ///<summary>
        /// 选择字段名称
        /// </summary>
        [Description("选择字段名称"), Browsable(true)]
        public string SelectColName
        {
            get { return selectColName; }
            set { selectColName = value; }
        }
        #region 函数
        public void SetCol()
        {
            try
            {
                // Reads the file that FrmSetCol saves, keyed by form name and grid name, so two
                // grids must not share a name on one form. A grid not yet on a form, or a missing
                // or malformed file, ends in the empty catch and leaves the columns unchanged.
                string strPath = System.Windows.Forms.Application.StartupPath + "\\UsrSetting\\" + this.FindForm().Name + this.Name + ".set";
                if (System.IO.File.Exists(strPath))
                {
                    DataTable dtab = new DataTable("SetCol");
                    dtab.ReadXml(strPath);
                    string strColname = "";
                    int IntDis = 0, IntVisi = 0;
                    DataRow[] drow = null;
                    // The columns in display order, moved below as .NET's DisplayIndex setter
                    // moves them: taken out and put back at the new index.
                    List<DataGridViewColumn> v_order = new List<DataGridViewColumn>();
                    foreach (DataGridViewColumn v_col in this.Columns) v_order.Add(v_col);
                    v_order.Sort((v_a, v_b) => v_a.DisplayIndex.CompareTo(v_b.DisplayIndex));
                    List<KeyValuePair<int, DataGridViewColumn>> v_set = new List<KeyValuePair<int, DataGridViewColumn>>();
                    foreach (System.Windows.Forms.DataGridViewColumn dc in this.Columns)
                    {
                        strColname = dc.Name;
                        // Quotes are doubled so a column name containing an apostrophe still forms
                        // a valid Select expression.
                        drow = dtab.Select("ColName='" + strColname.Replace("'", "''") + "'");
                        if (drow.Length > 0)
                        {
                            IntVisi = int.Parse(drow[0]["ColVisible"].ToString());
                            // Only 0 hides the column; any other number shows it.
                            if (IntVisi == 0)
                            {
                                dc.Visible = false;
                            }
                            else
                            {
                                dc.Visible = true;
                            }
                            IntDis = int.Parse(drow[0]["Order"].ToString());
                            v_set.Add(new KeyValuePair<int, DataGridViewColumn>(IntDis, dc));
                        }
                    }
                    // Display indexes are set in ascending Order, so no assignment moves a column
                    // set before it. Columns absent from the file keep their current settings.
                    foreach (KeyValuePair<int, DataGridViewColumn> v_pair in v_set.OrderBy(v_p => v_p.Key))
                    {
                        v_pair.Value.DisplayIndex = v_pair.Key;
                        v_order.Remove(v_pair.Value);
                        v_order.Insert(v_pair.Key, v_pair.Value);
                    }
                    // Mono's setter shifts no other column: it re-sorts all of them and settles a
                    // tie by that sort, so the order can stay as it was. It takes Columns.Count,
                    // which .NET refuses, as last place, and each column goes there in turn.
                    if (Type.GetType("Mono.Runtime") != null)
                    {
                        foreach (DataGridViewColumn v_col in v_order) v_col.DisplayIndex = this.Columns.Count;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
     
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Check box columns read their TrueValue and FalseValue through MyCheckBoxCell; the
            // values set before the column is added go with it, those set after reach the new
            // template.
            DataGridViewCheckBoxColumn v_col = e.Column as DataGridViewCheckBoxColumn;
            if (v_col != null)
            {
                v_col.CellTemplate = new MyCheckBoxCell { TrueValue = v_col.TrueValue, FalseValue = v_col.FalseValue };
            }
            base.OnColumnAdded(e);
        }
        #endregion 函数

        #region 事件
        /// <summary>
        /// 处理对话框键。
        /// </summary>
        /// <param name="keyData">处理的对话框键。</param>
        /// <returns>如果按键已经被处理则为 true；否则为 fasle。</returns>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            // Enter is caught here before the grid acts on it and is replaced by Tab, so the caret
            // moves to the next cell instead of the next row.
            if (keyData == Keys.Return)
            {
                // 用指定的键盘事件模拟 TAB 键盘事件
                SendKeys.Send("{TAB}");
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Covers an Enter that reaches the grid as a key-down rather than through
            // ProcessDialogKey.
            if (e.KeyData == Keys.Return)
            {
                SendKeys.Send("{TAB}");
                e.Handled = true;

            }
            // The Shift key (code 16; Mono adds the modifier bits to KeyValue, so KeyCode is read).
            // Holding it arms range ticking in OnCellClick.
            if (e.KeyCode == Keys.ShiftKey)
            {
                KeyShift = true;
                this.Cursor = Cursors.Hand;
            }

            base.OnKeyDown(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Leaving the grid ends the bound row's edit, as .NET's row validation does; Mono keeps
            // the first row in edit until another row is entered, so what it holds there stays out
            // of the table that a dialog saves.
            if (this.DataSource != null) this.BindingContext[this.DataSource, this.DataMember].EndCurrentEdit();
        }
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // A key handled in OnKeyDown ends there, as on .NET; Mono's grid would still act on it,
            // and Enter would move down as well as to the next cell.
            if (e.Handled) return true;
            return base.ProcessDataGridViewKey(e);
        }


        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                KeyShift = false;
                // Dropping the anchor on release means each Shift hold starts a new range.
                BgRow = -1;
                this.Cursor = Cursors.Default;
            }

            base.OnKeyUp(e);
        }
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            // Range ticking is off while SelectColName is empty. The constructor sets it to "" for
            // that reason.
            if (this.selectColName != "" && this.Rows.Count > 0)//复选
            {
                if (KeyShift)
                {
                    // The first click with Shift held only records the anchor row.
                    if (BgRow == -1)
                    {
                        BgRow = this.CurrentRow.Index;
                    }
                    else
                    {
                        int EndRow = this.CurrentRow.Index;
                        // Ticks rows from the anchor up to, but not including, the current row,
                        // then makes the current row the anchor. A click above the anchor ticks
                        // nothing but still moves the anchor.
                        for (int i = BgRow; i < EndRow; i++)
                        {
                            this[selectColName, i].Value = 1;
                        }
                        BgRow = EndRow;
                    }
                }
            }
            base.OnCellClick(e);
        }
        /// <summary>
        /// 复制单元格信息
        /// </summary>
        private void ItemCopy_Click(object sender, EventArgs e)
        {
            if (this.Rows.Count > 0)
            {
                try
                {
                    // Uses the point saved by the last right-button release, not the current mouse
                    // position. A point outside any cell gives index -1, and the indexer then
                    // throws into the empty catch.
                    int IntR = this.HitTest(IntX, IntY).RowIndex;
                    int IntC = this.HitTest(IntX, IntY).ColumnIndex;
                    string strVaule = this[IntC, IntR].FormattedValue.ToString();
                    System.Windows.Forms.Clipboard.SetDataObject(strVaule, true);
                }
                catch (Exception)
                {
                }
            }
        }
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Stored for the context-menu handlers, which run after the menu has taken the
                // mouse.
                IntX = e.X;
                IntY = e.Y;
            }
            base.OnMouseUp(e);
        }

        private void ItemHideCol_Click(object sender, EventArgs e)
        {
            if (this.Rows.Count > 0)
            {
                try
                {
                    int IntC = this.HitTest(IntX, IntY).ColumnIndex;
                    this.Columns[IntC].Visible = false;
                }
                catch (Exception)
                {
                }
            }
        }

        private void ItemSetCol_Click(object sender, EventArgs e)
        {
            using (FrmSetCol ffc = new FrmSetCol(this))
            {
                ffc.ShowDialog();
                // Reloads the saved column settings once the dialog closes.
                this.SetCol();
            }
        }
        private void ItemFind_Click(object sender, EventArgs e)
        {
            InputBox ib = new InputBox(this);
            ib.Owner = this.FindForm();
            // Shown modeless. The owner keeps it above this form.
            ib.Show();
        }
        protected override void OnRowPostPaint(System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            if (this.numno)
            {
                using (SolidBrush b = new SolidBrush(Color.Black))
                {
                    // The number is RowIndex + 1, so the first row shows 1. It is drawn 10 px
                    // right and 6 px down from the row's top-left corner. Under Mono the row style
                    // carries no font, and the grid's font is used.
                    e.Graphics.DrawString((e.RowIndex + 1).ToString(), (e.InheritedRowStyle.Font ?? this.Font), b, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 6);
                }
            }
            base.OnRowPostPaint(e);
        }
        /// <summary>
        /// 返回Where条件
        /// </summary>
        /// <returns></returns>
        public string ReturnWhere()
        {
            string Where = "";
            using (FrmSetFilter fs = new FrmSetFilter(this, false))
            {
                // Any result other than OK returns an empty string.
                if (fs.ShowDialog() == DialogResult.OK)
                {
                    Where = fs.strWhere;
                }
            }
            return Where;
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        private void ItemFilter_Click(object sender, EventArgs e)
        {
            using (FrmSetFilter fs = new FrmSetFilter(this, true))
            {
                fs.ShowDialog();
            }
        }
        //排序设置
        private void ItemSort_Click(object sender, EventArgs e)
        {
            using (FrmSetSort fs = new FrmSetSort(this))
            {
                fs.ShowDialog();
            }
        }
        //返回排序语句
        public string ColSort()
        {
            string SortWhere = "";
            if (this.isSort)
            {
                // Reads the file that FrmSetSort saves.
                string strPath = System.Windows.Forms.Application.StartupPath + "\\AutoSetup\\GridView\\" + this.FindForm().Name + this.Name + ".xml";
                if (System.IO.File.Exists(strPath))
                {
                    DataTable dtab1 = new DataTable("SortData");
                    dtab1.ReadXml(strPath);
                    dtab1.DefaultView.Sort = "Order";
                    // Only chosen rows (selec=1) are used, ordered by Order. Type "1" means
                    // descending; any other value means ascending.
                    DataRow[] drow = dtab1.Select("selec=1", "Order");
                    if (drow.Length > 0)
                    {
                        string plx;
                        foreach (DataRow drw in drow)
                        {
                            plx = drw["Type"].ToString();
                            if (plx == "1")
                            {
                                plx = " Desc";
                            }
                            else
                            {
                                plx = " Asc";
                            }
                            if (SortWhere == "")
                            {
                                SortWhere = drw["ColName"].ToString() + plx;
                            }
                            else
                            {
                                SortWhere += "," + drw["ColName"].ToString() + plx;
                            }
                        }
                    }
                    // The result is empty when IsSort is off, the file is missing, or no row is
                    // chosen. Otherwise it begins with " order by ".
                    if (SortWhere.Length > 0)
                    {
                        SortWhere = " order by " + SortWhere;
                    }
                }
            }
            return SortWhere;
        }
        private void MyContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Checked on every opening, so a change to IsSort at run time shows on the next
            // right-click.
            if (this.isSort)
            {
                this.ItemSort.Visible = true;
            }
            else
            {
                this.ItemSort.Visible = false;
            }
        }
        #endregion 事件
    }
}
