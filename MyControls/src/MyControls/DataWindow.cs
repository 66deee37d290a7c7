using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// DataGridViewDataWindowColumn 的编辑控件: 输入框加下拉列表, 列表按输入筛选
    /// </summary>
    public class DataWindow : TextBox, IDataGridViewEditingControl
    {
        public delegate void AfterSelectorEventHandler(object sender, AfterSelectorEventArgs e);
        public class AfterSelectorEventArgs : EventArgs
        {
            public AfterSelectorEventArgs(DataRowView arg_row)
            {
                Row = arg_row;
            }
            /// <summary>
            /// 选中的行
            /// </summary>
            public DataRowView Row { get; private set; }
        }
        /// <summary>
        /// 从列表选中一行后触发
        /// </summary>
        public event AfterSelectorEventHandler AfterSelector;

        private DataGridView dataGridView;
        private int rowIndex;
        private bool valueChanged;
        private bool loading;
        private string startText = "";
        private ListBox ListRows = new ListBox();

        public DataWindow()
        {
            ListRows.Visible = false;
            ListRows.Height = 100;
            ListRows.Click += new EventHandler(ListRows_Click);
            ListRows.Leave += new EventHandler(ListRows_Leave);
        }

        // The column's settings are read at each use, so a list that the form changes while the
        // cell is edited is the one shown.
        private DataGridViewDataWindowColumn Column
        {
            get
            {
                if (dataGridView == null || dataGridView.CurrentCell == null) return null;
                return dataGridView.CurrentCell.OwningColumn as DataGridViewDataWindowColumn;
            }
        }

        internal void SetText(string arg_text)
        {
            loading = true;
            Text = arg_text;
            startText = arg_text;
            loading = false;
        }

        private void ShowList(string arg_filter)
        {
            DataGridViewDataWindowColumn col = Column;
            Form form = FindForm();
            if (col == null || col.Dt == null || form == null)
            {
                ListRows.Visible = false;
                return;
            }
            DataView dv = new DataView(col.Dt);
            if (arg_filter != "" && !string.IsNullOrEmpty(col.SetFilterCol))
            {
                string like = "";
                foreach (char c in arg_filter)
                {
                    if ("*%[]".IndexOf(c) >= 0) like += "[" + c + "]";
                    else if (c == '\'') like += "''";
                    else like += c;
                }
                dv.RowFilter = "Convert([" + col.SetFilterCol + "], 'System.String') like '%" + like + "%'";
            }
            // The list gets its parent before its rows; Mono draws none of them otherwise.
            ListRows.Parent = form;
            ListRows.DisplayMember = col.DisplayField;
            ListRows.DataSource = dv;
            ListRows.Location = form.PointToClient(PointToScreen(new Point(0, Height)));
            ListRows.Width = Math.Max(Width, 120);
            ListRows.Visible = true;
            ListRows.BringToFront();
        }

        private void Pick()
        {
            DataGridViewDataWindowColumn col = Column;
            DataRowView row = ListRows.SelectedItem as DataRowView;
            if (col == null || row == null) return;
            ListRows.Visible = false;
            loading = true;
            Text = row[col.SetColName].ToString();
            loading = false;
            valueChanged = true;
            dataGridView.NotifyCurrentCellDirty(true);
            // A click on the list takes the focus from the grid, which ends the edit with the text
            // it had; the picked value then goes to the cell itself.
            if (!dataGridView.IsCurrentCellInEditMode) dataGridView.CurrentCell.Value = Text;
            if (AfterSelector != null)
            {
                AfterSelector(this, new AfterSelectorEventArgs(row));
            }
        }

        private void ListRows_Click(object sender, EventArgs e)
        {
            Pick();
        }

        private void ListRows_Leave(object sender, EventArgs e)
        {
            ListRows.Visible = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!loading && dataGridView != null)
            {
                valueChanged = true;
                dataGridView.NotifyCurrentCellDirty(true);
                ShowList(Text);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (ListRows.Visible)
            {
                if (e.KeyCode == Keys.Down && ListRows.SelectedIndex < ListRows.Items.Count - 1)
                {
                    ListRows.SelectedIndex++;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up && ListRows.SelectedIndex > 0)
                {
                    ListRows.SelectedIndex--;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    Pick();
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // While the list is open, Enter picks its row instead of moving to the next cell.
            if (keyData == Keys.Enter && ListRows.Visible) return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (!ListRows.Focused) ListRows.Visible = false;
            base.OnLeave(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!Visible) ListRows.Visible = false;
            base.OnVisibleChanged(e);
        }

        #region IDataGridViewEditingControl
        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }
        public object EditingControlFormattedValue
        {
            get
            {
                // With IsExists off, a typed text that no row of the list holds gives way to the
                // value the cell had before.
                DataGridViewDataWindowColumn col = Column;
                if (col == null || col.IsExists || col.Dt == null) return Text;
                foreach (DataRow dr in col.Dt.Rows)
                {
                    if (dr[col.SetColName].ToString() == Text) return Text;
                }
                return startText;
            }
            set { SetText(value as string ?? ""); }
        }
        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }
        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }
        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Enter:
                    return ListRows.Visible;
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll) SelectAll();
            ShowList("");
        }
        #endregion
    }
}
