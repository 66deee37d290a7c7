/*
 * Builds a filter condition from rows the user edits in a grid, where each row holds a relation,
 * brackets, a field, an operator and a value, plus hidden columns for the field's data property
 * name, the operator symbol and the field type. The field list comes from the visible columns of
 * the grid passed in. The operator list comes from a fixed table, narrowed to the field's type
 * once a field is picked. On OK, the valid rows are joined into a DataView filter expression and
 * then either set as the row filter of the source grid's DataTable or returned in strWhere. The
 * rows are written to an XML file named after the form and grid, and reloaded the next time the
 * dialog opens for that pair. The Load handler must run before OK is clicked, since it builds the
 * field and operator tables that the validation checks read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Globalization;

namespace MyControls
{
	/// <summary>
	/// 复杂查询设置
	/// </summary>
	public class FrmSetFilter : Form
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds all eight operators, each with display text, symbol and a type tag. isOperate
		/// checks against it, and AfterSelector makes filtered copies of it for the operator
		/// drop-down.
		/// </summary>
		private DataTable Operatetable;
		/// <summary>
		/// Built by Inidw from the source grid's columns. isColumn checks saved or edited rows
		/// against its ColName values.
		/// </summary>
		private DataTable Coltable;
		public MyDataGridView MainList;
		private DataGridViewComboBoxColumn Relate;
		private DataGridViewComboBoxColumn LeftKh;
		private DataGridViewDataWindowColumn ColText;
		private DataGridViewDataWindowColumn OperateText;
		private DataGridViewDataWindowColumn Value;
		private DataGridViewComboBoxColumn RightKh;
		private DataGridViewTextBoxColumn ColName;
		private DataGridViewTextBoxColumn OperateName;
		private DataGridViewTextBoxColumn ColType;
		private MyButton Btn_Close;
		private MyButton Btn_Ok;
		private MyButton Btn_Add;
		private MyButton Btn_Clear;
		private MyColorPanel ColorPanel;
		/// <summary>
		/// The grid whose columns supply the fields. In filter mode its DataSource is cast to
		/// DataTable, both to apply the filter and to list the distinct values a field holds.
		/// </summary>
		private DataGridView MyView;
		/// <summary>
		/// True applies the expression to MyView's data; false returns it wrapped in strWhere for
		/// the caller.
		/// </summary>
		private bool isFilter;
		private string FilePath;
		private string FileName;
        /// <summary>
        /// Rows bound to MainList. This table is what is loaded from and saved to FileName, so
        /// deleting or editing grid rows changes the stored conditions.
        /// </summary>
        private DataTable Mytable;
		/// <summary>
		/// Stays empty when no row builds a term. Otherwise it holds the bare expression in filter
		/// mode, or " and (expr)" in query mode.
		/// </summary>
		public string strWhere;
		public FrmSetFilter(DataGridView argView, bool arg_filter)
		{
            Mytable = new DataTable("DBView");
			// The folder is only created when OK saves the rows, so a first open finds no file and
			// starts with an empty table.
			FilePath = Application.StartupPath + "\\reportXml\\";
			FileName = "";
			strWhere = "";
			InitializeComponent();
			MyView = argView;
			// One file per form name and grid name pair; argView must already sit on a form, since
			// FindForm returns null otherwise.
			FileName = FilePath + argView.FindForm().Name + argView.Name + "FilterComObj.xml";
			isFilter = arg_filter;
			// Query mode keeps the same layout and changes only the title.
			if (!arg_filter)
			{
				Text = "复杂查询";
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Grid columns bind to Mytable by DataPropertyName, so those names must match the column
		/// names CreateTable adds. ColName, OperateName and ColType are hidden and hold the values
		/// the expression is built from, while the visible columns show the display text.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle leftKhStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rightKhStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle colTypeStyle = new DataGridViewCellStyle();
			ColorPanel = new MyColorPanel();
			MainList = new MyDataGridView();
			Relate = new DataGridViewComboBoxColumn();
			LeftKh = new DataGridViewComboBoxColumn();
			ColText = new DataGridViewDataWindowColumn();
			OperateText = new DataGridViewDataWindowColumn();
			Value = new DataGridViewDataWindowColumn();
			RightKh = new DataGridViewComboBoxColumn();
			ColName = new DataGridViewTextBoxColumn();
			OperateName = new DataGridViewTextBoxColumn();
			ColType = new DataGridViewTextBoxColumn();
			Btn_Close = new MyButton();
			Btn_Ok = new MyButton();
			Btn_Add = new MyButton();
			Btn_Clear = new MyButton();
			ColorPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)MainList).BeginInit();
			SuspendLayout();
			// 
			// ColorPanel
			// 
			ColorPanel.Controls.Add(MainList);
			ColorPanel.Location = new Point(12, 12);
			ColorPanel.Name = "ColorPanel";
			ColorPanel.Padding = new Padding(1);
			ColorPanel.Pathcolor = Color.Transparent;
			ColorPanel.Pencolor = Color.Silver;
			ColorPanel.Radius = 2;
			ColorPanel.Size = new Size(525, 235);
			ColorPanel.TabIndex = 341;
			// 
			// MainList
			// 
			MainList.AllowUserToAddRows = false;
			MainList.AllowUserToOrderColumns = true;
			MainList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			MainList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
			MainList.BackgroundColor = Color.White;
			MainList.BorderStyle = BorderStyle.None;
			MainList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			headerStyle.BackColor = Color.FromArgb(150, 183, 214);
			headerStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			headerStyle.ForeColor = SystemColors.WindowText;
			headerStyle.SelectionBackColor = SystemColors.Highlight;
			headerStyle.SelectionForeColor = SystemColors.HighlightText;
			headerStyle.WrapMode = DataGridViewTriState.True;
			MainList.ColumnHeadersDefaultCellStyle = headerStyle;
			MainList.ColumnHeadersHeight = 22;
			MainList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			MainList.Columns.AddRange(new DataGridViewColumn[] {
				Relate,
				LeftKh,
				ColText,
				OperateText,
				Value,
				RightKh,
				ColName,
				OperateName,
				ColType});
			cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cellStyle.BackColor = SystemColors.Window;
			cellStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			cellStyle.ForeColor = SystemColors.ControlText;
			cellStyle.SelectionBackColor = SystemColors.Highlight;
			cellStyle.SelectionForeColor = SystemColors.ControlText;
			cellStyle.WrapMode = DataGridViewTriState.False;
			MainList.DefaultCellStyle = cellStyle;
			MainList.Dock = DockStyle.Fill;
			MainList.EditMode = DataGridViewEditMode.EditOnEnter;
			MainList.GridColor = Color.Silver;
			MainList.HighlightSelectedColumnHeaders = false;
			MainList.Location = new Point(1, 1);
			MainList.MultiSelect = false;
			MainList.Name = "MainList";
			MainList.Numno = false;
			MainList.PaintEnhancedSelection = false;
			MainList.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			rowHeaderStyle.BackColor = Color.White;
			rowHeaderStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			rowHeaderStyle.ForeColor = SystemColors.WindowText;
			rowHeaderStyle.SelectionBackColor = Color.FromArgb(255, 213, 141);
			rowHeaderStyle.SelectionForeColor = Color.Black;
			rowHeaderStyle.WrapMode = DataGridViewTriState.True;
			MainList.RowHeadersDefaultCellStyle = rowHeaderStyle;
			MainList.RowHeadersWidth = 40;
			rowsStyle.ForeColor = Color.Black;
			rowsStyle.SelectionBackColor = Color.FromArgb(255, 213, 141);
			rowsStyle.SelectionForeColor = Color.Black;
			MainList.RowsDefaultCellStyle = rowsStyle;
			MainList.RowTemplate.Height = 21;
			MainList.SelectColName = "";
			MainList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MainList.Size = new Size(523, 233);
			MainList.TabIndex = 336;
			MainList.TabStop = false;
			MainList.RowPostPaint += new DataGridViewRowPostPaintEventHandler(MainList_RowPostPaint);
			MainList.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(MainList_EditingControlShowing);
			MainList.CellEnter += new DataGridViewCellEventHandler(MainList_CellEnter);
			// 
			// Relate
			// 
			Relate.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			Relate.DataPropertyName = "Relate";
			Relate.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
			Relate.FlatStyle = FlatStyle.Popup;
			Relate.HeaderText = "关系";
			Relate.Items.AddRange(new object[] {
				"并且",
				"或者"});
			Relate.Name = "Relate";
			Relate.Width = 58;
			// 
			// LeftKh
			// 
			LeftKh.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			LeftKh.DataPropertyName = "LeftKH";
			leftKhStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			LeftKh.DefaultCellStyle = leftKhStyle;
			LeftKh.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
			LeftKh.FlatStyle = FlatStyle.Popup;
			LeftKh.HeaderText = "左括号";
			LeftKh.Items.AddRange(new object[] {
				"(",
				" "});
			LeftKh.Name = "LeftKH";
			LeftKh.Resizable = DataGridViewTriState.True;
			LeftKh.SortMode = DataGridViewColumnSortMode.Automatic;
			LeftKh.Width = 48;
			// 
			// ColText
			// 
			ColText.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			ColText.DataPropertyName = "ColText";
			ColText.DisplayField = "";
			ColText.Dt = null;
			ColText.HeaderText = "字段";
			ColText.IsExists = true;
			ColText.Name = "ColText";
			ColText.Resizable = DataGridViewTriState.True;
			ColText.SetColName = "";
			ColText.SetFilterCol = "";
			ColText.Width = 120;
			// 
			// OperateText
			// 
			OperateText.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			OperateText.DataPropertyName = "OperateText";
			OperateText.DisplayField = "";
			OperateText.Dt = null;
			OperateText.FillWeight = 40F;
			OperateText.HeaderText = "运算方式";
			OperateText.IsExists = true;
			OperateText.Name = "OperateText";
			OperateText.Resizable = DataGridViewTriState.True;
			OperateText.SetColName = "";
			OperateText.SetFilterCol = "";
			OperateText.Width = 78;
			// 
			// Value
			// 
			Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Value.DataPropertyName = "Value";
			Value.DisplayField = "";
			Value.Dt = null;
			Value.FillWeight = 50F;
			Value.HeaderText = "条件值";
			Value.IsExists = true;
			Value.Name = "Value";
			Value.Resizable = DataGridViewTriState.True;
			Value.SetColName = "";
			Value.SetFilterCol = "";
			// 
			// RightKh
			// 
			RightKh.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			RightKh.DataPropertyName = "RightKH";
			rightKhStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			RightKh.DefaultCellStyle = rightKhStyle;
			RightKh.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
			RightKh.FlatStyle = FlatStyle.Popup;
			RightKh.HeaderText = "右括号";
			RightKh.Items.AddRange(new object[] {
				")",
				" "});
			RightKh.Name = "RightKH";
			RightKh.Resizable = DataGridViewTriState.True;
			RightKh.SortMode = DataGridViewColumnSortMode.Automatic;
			RightKh.Width = 48;
			// 
			// ColName
			// 
			ColName.DataPropertyName = "ColName";
			ColName.HeaderText = "ColName";
			ColName.Name = "ColName";
			ColName.SortMode = DataGridViewColumnSortMode.NotSortable;
			ColName.Visible = false;
			// 
			// OperateName
			// 
			OperateName.DataPropertyName = "OperateName";
			OperateName.HeaderText = "OperateName";
			OperateName.Name = "OperateName";
			OperateName.Visible = false;
			// 
			// ColType
			// 
			ColType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			ColType.DataPropertyName = "ColType";
			colTypeStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			colTypeStyle.ForeColor = Color.Blue;
			colTypeStyle.NullValue = null;
			ColType.DefaultCellStyle = colTypeStyle;
			ColType.FillWeight = 30F;
			ColType.HeaderText = "ColType";
			ColType.Name = "ColType";
			ColType.SortMode = DataGridViewColumnSortMode.NotSortable;
			ColType.Visible = false;
			ColType.Width = 37;
			// 
			// Btn_Close
			// 
			Btn_Close.BackColor = Color.Transparent;
			Btn_Close.ForeColor = Color.Black;
			Btn_Close.Location = new Point(465, 254);
			Btn_Close.Name = "Btn_Close";
			Btn_Close.Size = new Size(71, 24);
			Btn_Close.TabIndex = 339;
			Btn_Close.TabStop = false;
			Btn_Close.Text = "关闭";
			Btn_Close.UseVisualStyleBackColor = true;
			Btn_Close.Click += new EventHandler(Btn_Close_Click);
			// 
			// Btn_Ok
			// 
			Btn_Ok.BackColor = Color.Transparent;
			Btn_Ok.ForeColor = Color.Black;
			Btn_Ok.Location = new Point(390, 254);
			Btn_Ok.Name = "Btn_Ok";
			Btn_Ok.Size = new Size(71, 24);
			Btn_Ok.TabIndex = 340;
			Btn_Ok.Text = "确定";
			Btn_Ok.UseVisualStyleBackColor = true;
			Btn_Ok.Click += new EventHandler(Btn_Ok_Click);
			// 
			// Btn_Add
			// 
			Btn_Add.BackColor = Color.Transparent;
			Btn_Add.ForeColor = Color.Black;
			Btn_Add.Location = new Point(240, 254);
			Btn_Add.Name = "Btn_Add";
			Btn_Add.Size = new Size(71, 24);
			Btn_Add.TabIndex = 337;
			Btn_Add.TabStop = false;
			Btn_Add.Text = "增加条件";
			Btn_Add.UseVisualStyleBackColor = true;
			Btn_Add.Click += new EventHandler(Btn_Add_Click);
			// 
			// Btn_Clear
			// 
			Btn_Clear.BackColor = Color.Transparent;
			Btn_Clear.ForeColor = Color.Black;
			Btn_Clear.Location = new Point(315, 254);
			Btn_Clear.Name = "Btn_Clear";
			Btn_Clear.Size = new Size(71, 24);
			Btn_Clear.TabIndex = 338;
			Btn_Clear.TabStop = false;
			Btn_Clear.Text = "删除条件";
			Btn_Clear.UseVisualStyleBackColor = true;
			Btn_Clear.Click += new EventHandler(Btn_Clear_Click);
			// 
			// FrmSetFilter
			// 
			AutoScaleDimensions = new SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.WhiteSmoke;
			ClientSize = new Size(549, 287);
			Controls.Add(ColorPanel);
			Controls.Add(Btn_Close);
			Controls.Add(Btn_Ok);
			Controls.Add(Btn_Add);
			Controls.Add(Btn_Clear);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FrmSetFilter";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "高级筛选";
			Load += new EventHandler(FrmSetFilter_Load);
			ColorPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)MainList).EndInit();
			ResumeLayout(false);
		}

        /// <summary>
        /// A saved file is read with its schema, since it was written with WriteSchema. Otherwise
        /// an empty table with the full column set is made.
        /// </summary>
        private void FrmSetFilter_Load(object sender, EventArgs e)
        {
            if (File.Exists(FileName))
            {
                Mytable.ReadXml(FileName);
                // Files saved without brackets lack both bracket columns; only LeftKH is checked,
                // and both are added.
                if (!Mytable.Columns.Contains("LeftKH"))
                {
                    Mytable.Columns.Add("LeftKH", Type.GetType("System.String"));
                    Mytable.Columns.Add("RightKH", Type.GetType("System.String"));
                }
            }
            else
            {
                CreateTable(Mytable);
            }
            // Auto-generation is turned off so that only the designer columns appear, bound by
            // their DataPropertyName.
            MainList.AutoGenerateColumns = false;
            MainList.DataSource = Mytable;
            // Runs after binding so that the field and operator drop-downs are filled before any
            // cell is entered.
            Inidw();
        }

        #region CreateTable
        /// <summary>
        /// Every column is a string, including ColType, which keeps the lowercased type name that
        /// Btn_Ok_Click switches on.
        /// </summary>
        private void CreateTable(DataTable arg_table)
        {
            arg_table.Columns.Add("ColText", Type.GetType("System.String"));
            arg_table.Columns.Add("ColName", Type.GetType("System.String"));
            arg_table.Columns.Add("ColType", Type.GetType("System.String"));
            arg_table.Columns.Add("OperateText", Type.GetType("System.String"));
            arg_table.Columns.Add("OperateName", Type.GetType("System.String"));
            arg_table.Columns.Add("Value", Type.GetType("System.String"));
            arg_table.Columns.Add("Relate", Type.GetType("System.String"));
            arg_table.Columns.Add("LeftKH", Type.GetType("System.String"));
            arg_table.Columns.Add("RightKH", Type.GetType("System.String"));
        }
        #endregion

        #region MyController
        /// <summary>
        /// Walks the rows in grid order and appends one term per valid row: relation, left bracket,
        /// field, operator, value, right bracket. The result is then applied or returned, and the
        /// rows are saved.
        /// </summary>
        private void Btn_Ok_Click(object sender, EventArgs e)
		{
			string colname = "";
			string colOperate = "";
			string RightKhS = "";
			string Lx = "";
			string Value = "";
			string LeftKhS = "";
			string RelateS = "";
			StringBuilder Tsql = new StringBuilder();
			for (int i = 0; i < MainList.Rows.Count; i++)
			{
				// The first row's relation is blanked, which also changes the row that gets saved;
				// the first term built opens with no relation, so the expression never opens with
				// and/or.
				if (i == 0)
				{
					MainList["Relate", i].Value = "";
				}
				// An empty cell holds DBNull, whose ToString gives "". A row left with no field,
				// operator or value is therefore skipped at the empty check below rather than
				// failing.
				colname = MainList["ColName", i].Value.ToString();
				colOperate = MainList["OperateName", i].Value.ToString();
				// Single quotes are doubled so the value stays one quoted literal, e.g. O'Neil
				// becomes 'O''Neil'.
				Value = MainList["Value", i].Value.ToString().Replace("'", "''");
				RelateS = MainList["Relate", i].Value.ToString();
				Lx = MainList["ColType", i].Value.ToString().ToLower();
				LeftKhS = MainList["LeftKH", i].Value.ToString().ToLower();
				RightKhS = MainList["RightKH", i].Value.ToString().ToLower();
				// A row with no stored type is treated as text and its value is quoted.
				if (Lx == "") Lx = "string";
				// Rows restored from the saved file can name a column or operator this grid no
				// longer offers; such rows, and rows with an unknown relation or bracket, are
				// skipped without notice. Empty brackets and an empty relation pass.
				if (!isColumn(colname) || !isOperate(colOperate) || !isItem(LeftKh, LeftKhS) || !isItem(RightKh, RightKhS) || !isItem(Relate, RelateS))
				{
					continue;
				}
				// Half-filled rows are dropped, so a list made only of blank rows yields an empty
				// strWhere.
				if (colname == "" || colOperate == "" || Value == "")
				{
					continue;
				}
				else
				{
					// Uses the built text rather than the row index: when earlier rows were
					// skipped, the first row that builds a term still loses its relation. For
					// example, if row 1 is blank and row 2 says "或者", the expression starts with
					// row 2's field.
					if (Tsql.Length == 0) RelateS = "";
					// The relation words become and/or term by term, so a value that holds them
					// stays as typed.
					RelateS = RelateS.Replace("并且", " and ").Replace("或者", " or ");
					// Contains and not-contains match anywhere in the text, e.g. value ab becomes
					// '%ab%'.
					if (colOperate == " like " || colOperate == " not like ")
					{
						Value = "%" + Value + "%";
					}
					// Only string, datetime, int32 and decimal build a term; any other type name
					// falls through and the row adds nothing. Example: row 1 "", "(", Qty, ">",
					// "5", " " and row 2 "或者", "", Name, " like ", "a", ")" give "(Qty>5  or Name
					// like '%a%')".
					switch (Lx)
					{
						case "string":
							// String values are quoted. Any single quotes in them were already
							// doubled above.
							Tsql.Append(RelateS + LeftKhS + colname + colOperate + "'" + Value + "'" + RightKhS);
							break;
						case "datetime":
							if (isDatetime(Value))
							{
								// The date text is kept exactly as typed inside the quotes;
								// isDatetime only checks that it parses.
								Tsql.Append(RelateS + LeftKhS + colname + colOperate + "'" + Value + "'" + RightKhS);
							}
							else
							{
								MessageBox.Show("日期格式错误!", "提示", MessageBoxButtons.OK,
																	   MessageBoxIcon.Stop);
								// A bad date or number stops here: nothing is applied or saved and
								// the dialog stays open.
								return;
							}
							break;
						case "int32":
						case "decimal":
							if (isNum(Value))
							{
								// Numbers go in unquoted, so they must pass isNum first.
								Tsql.Append(RelateS + LeftKhS + colname + colOperate + Value + RightKhS);
							}
							else
							{
								MessageBox.Show("请您输入合法的数字!", "提示", MessageBoxButtons.OK,
																	   MessageBoxIcon.Stop);
								return;
							}
							break;
					}
				}
			}
			// In filter mode the text is kept bare; in query mode it is wrapped below.
			strWhere = Tsql.ToString();
			if (strWhere != "")
			{
				// Filter mode applies the expression to the source grid's bound table; otherwise
				// it is wrapped as " and (...)" for the caller to append to its own condition.
				if (isFilter)
				{
					DataTable mDataSource = MyView.DataSource as DataTable;
					// An edit left open in the grid ends first; Mono would commit it by row index
					// into whatever row the filter puts there.
					MyView.EndEdit();
					mDataSource.DefaultView.RowFilter = strWhere;
				}
				else
				{
					strWhere = " and (" + strWhere + ")";
				}
			}
			// Created here on first save, when the folder under the startup path does not yet
			// exist.
			DirectoryInfo MyDirectory = new DirectoryInfo(FilePath);
			if (!MyDirectory.Exists)
			{
				MyDirectory.Create();
			}
			// The rows are saved even when no condition was built, so an empty list also replaces
			// the stored one.
			Mytable.WriteXml(FileName, XmlWriteMode.WriteSchema);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void MainList_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			using (SolidBrush br = new SolidBrush(Color.Black))
			{
				// Draws the 1-based row number in the row header.
				e.Graphics.DrawString((e.RowIndex + 1).ToString(), (e.InheritedRowStyle.Font ?? MainList.Font), br, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 6);
			}
		}
        private void Btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// A new row starts with the equals operator. The first row gets an empty relation, which
        /// CellEnter later makes read-only; later rows start with "并且".
        /// </summary>
        private void Btn_Add_Click(object sender, EventArgs e)
        {
            // Taken before the add, so it is the new row's index.
            int NextRowNumber = MainList.Rows.Count;
            DataRow drTemp = Mytable.NewRow();
            drTemp["OperateText"] = "等于";
            drTemp["OperateName"] = "=";
            if (NextRowNumber == 0)
            {
                drTemp["Relate"] = "";
            }
            else
            {
                drTemp["Relate"] = "并且";
            }
            Mytable.Rows.Add(drTemp);
            // Focus moves to the grid before the current cell is set, so editing starts in the new
            // row.
            MainList.Focus();
            // Editing starts on the field choice.
            MainList.CurrentCell = MainList["ColText", NextRowNumber];
            // From the second row on, the new row copies the previous row's field and operator.
            if (MainList.Rows.Count > 1)
            {
                // The values are copied after the row is added, so the previous row is read at
                // index NextRowNumber - 1 through the grid.
                drTemp["ColText"] = MainList["ColText", NextRowNumber - 1].Value;
                drTemp["ColName"] = MainList["ColName", NextRowNumber - 1].Value;
                drTemp["ColType"] = MainList["ColType", NextRowNumber - 1].Value;
                drTemp["OperateText"] = MainList["OperateText", NextRowNumber - 1].Value;
                drTemp["OperateName"] = MainList["OperateName", NextRowNumber - 1].Value;
            }
        }
        /// <summary>
        /// With no rows this does nothing; otherwise it removes the current row only.
        /// </summary>
        private void Btn_Clear_Click(object sender, EventArgs e)
        {
            if (MainList.Rows.Count > 0)
            {
                // Deletes the current row's bound row from Mytable, which is what gets saved; the
                // grid drops the row with it.
                ((DataRowView)MainList.CurrentRow.DataBoundItem).Delete();
            }
        }
        #endregion

        #region MyFunction
        /// <summary>
        /// Builds the field table from the source grid and the fixed operator table, then hands
        /// each one to its drop-down column. It must run before isColumn or isOperate is called.
        /// </summary>
        private void Inidw()
        {
            Coltable = new DataTable();
            Coltable.Columns.Add("ColText", Type.GetType("System.String"));
            Coltable.Columns.Add("ColName", Type.GetType("System.String"));
            Coltable.Columns.Add("ColType", Type.GetType("System.String"));
            foreach (DataGridViewColumn dgc in MyView.Columns)
            {
                // Only visible columns with a header are offered; ColName takes the
                // DataPropertyName, which is what the expression uses.
                if (dgc.Visible && dgc.HeaderText != "")
                {
                    // A column whose row cannot be added is left out silently; the remaining
                    // columns are still offered.
                    try
                    {
                        string valuetype = "string";
                        if (dgc.ValueType != null)
                        {
                            // Type names are lowercased to match the cases in Btn_Ok_Click, e.g.
                            // Int32 becomes "int32"; a column without a ValueType counts as
                            // string.
                            valuetype = dgc.ValueType.Name.ToLower();
                        }
                        DataRow dr = Coltable.NewRow();
                        dr["ColText"] = dgc.HeaderText;
                        dr["ColName"] = dgc.DataPropertyName;
                        dr["ColType"] = valuetype;
                        Coltable.Rows.Add(dr);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            ColText.DisplayField = "ColText";
            ColText.SetColName = "ColText";
            ColText.SetFilterCol = "ColText";
            ColText.IsExists = false;
            ColText.Dt = Coltable;
            Operatetable = new DataTable();
            Operatetable.Columns.Add("OperateText", Type.GetType("System.String"));
            Operatetable.Columns.Add("OperateName", Type.GetType("System.String"));
            // Operators typed "other" suit every field type; "string" ones (like, not like) are
            // offered only for string fields.
            Operatetable.Columns.Add("ColType", Type.GetType("System.String"));
            {
                DataRow dr = Operatetable.NewRow();
                // The row is added first and filled afterwards; its values are set in place on the
                // added row.
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "等于";
                dr["OperateName"] = "=";
                dr["ColType"] = "other";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "大于";
                dr["OperateName"] = ">";
                dr["ColType"] = "other";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "小于";
                dr["OperateName"] = "<";
                dr["ColType"] = "other";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "大于等于";
                dr["OperateName"] = ">=";
                dr["ColType"] = "other";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "小于等于";
                dr["OperateName"] = "<=";
                dr["ColType"] = "other";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "不等于";
                dr["OperateName"] = "<>";
                dr["ColType"] = "other";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "包含";
                dr["OperateName"] = " like ";
                dr["ColType"] = "string";
                dr = Operatetable.NewRow();
                Operatetable.Rows.Add(dr);
                dr["OperateText"] = "不包含";
                dr["OperateName"] = " not like ";
                dr["ColType"] = "string";
                OperateText.DisplayField = "OperateText";
                OperateText.SetColName = "OperateText";
                OperateText.SetFilterCol = "OperateText";
                OperateText.IsExists = false;
                OperateText.Dt = Operatetable;
            }
        }


		/// <summary>
		/// Hooks each DataWindow editor so that a pick from its list reaches AfterSelector.
		/// </summary>
		private void MainList_EditingControlShowing(object sender,
									DataGridViewEditingControlShowingEventArgs e)
		{
			// The handler is removed before it is added because the grid reuses editing controls;
			// adding alone would fire AfterSelector more than once per pick.
			if (e.Control is DataWindow)
			{
				(e.Control as DataWindow).AfterSelector -= new DataWindow.AfterSelectorEventHandler(AfterSelector);
				(e.Control as DataWindow).AfterSelector += new DataWindow.AfterSelectorEventHandler(AfterSelector);
			}
		}

        /// <summary>
        /// Tells which drop-down fired from the current cell's column name, then writes the picked
        /// row's values into the hidden columns as well as the shown ones.
        /// </summary>
        private void AfterSelector(object sender, DataWindow.AfterSelectorEventArgs e)
        {
            // Picking a field resets the operator to equals and narrows the operator list to that
            // field's type.
            string ColName = MainList.Columns[MainList.CurrentCell.ColumnIndex].Name.ToLower();
            if (ColName == "coltext")
            {
                DataRowView drv = e.Row as DataRowView;
                int RowNumber = MainList.CurrentRow.Index;
                string ColType = drv["ColType"].ToString();
                MainList["ColText", RowNumber].Value = drv["ColText"];
                MainList["ColName", RowNumber].Value = drv["ColName"];
                MainList["ColType", RowNumber].Value = ColType;
                MainList["OperateText", RowNumber].Value = "等于";
                MainList["OperateName", RowNumber].Value = "=";
                // For example, an "int32" field gets the six "other" operators, while a "string"
                // field gets all eight. The filtered copy replaces the operator list for later
                // edits.
                DataView dv = new DataView(Operatetable);
                dv.RowFilter = "ColType='" + ColType + "' or ColType='other'";
                DataTable MyDt = dv.ToTable();
                OperateText.DisplayField = "OperateText";
                OperateText.SetColName = "OperateText";
                OperateText.SetFilterCol = "OperateText";
                OperateText.IsExists = false;
                OperateText.Dt = MyDt;
            }
            // An operator pick copies both the display text and the symbol that the expression
            // uses.
            if (ColName == "operatetext")
            {
                DataRowView drv = e.Row as DataRowView;
                int RowNumber = MainList.CurrentRow.Index;
                MainList["OperateText", RowNumber].Value = drv["OperateText"];
                MainList["OperateName", RowNumber].Value = drv["OperateName"];
            }
        }
		/// <summary>
		/// Compares against data property names, not header text, so renaming a header does not
		/// invalidate saved rows.
		/// </summary>
		private bool isColumn(string arg_name)
		{
			foreach (DataRow dr in Coltable.Rows)
			{
				if (dr["ColName"].ToString() == arg_name) return true;
			}
			return false;
		}
		private bool isOperate(string arg_name)
		{
			// Checks the full operator table, so the operator is not matched against the field's
			// type here.
			foreach (DataRow dr in Operatetable.Rows)
			{
				if (dr["OperateName"].ToString() == arg_name) return true;
			}
			return false;
		}
		private bool isItem(DataGridViewComboBoxColumn arg_col, string arg_data)
		{
			// An empty string counts as a valid choice, so a blank relation or bracket is
			// accepted.
			return arg_data == "" || arg_col.Items.Contains(arg_data);
		}
		/// <summary>
		/// Rejects values such as "1,000" or "abc". In that case Btn_Ok_Click shows a message and
		/// stops.
		/// </summary>
		private bool isNum(string arg_data)
		{
			decimal dnum;
			// Parsed as the expression reads a number: no thousands separator, no NaN, and a
			// decimal point whatever the culture.
			return decimal.TryParse(arg_data, NumberStyles.Float, CultureInfo.InvariantCulture, out dnum);
		}
		/// <summary>
		/// Parses with the current culture and only decides whether the row is accepted; the value
		/// is not reformatted.
		/// </summary>
		private bool isDatetime(string arg_data)
		{
			DateTime dt;
			return DateTime.TryParse(arg_data, out dt);
		}
        /// <summary>
        /// Fires on every cell entry, so the value list and the relation's read-only state are
        /// refreshed each time a cell is entered.
        /// </summary>
        private void MainList_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // In filter mode the value list offers the distinct values of the chosen field from
            // the source grid's current view.
            if (isFilter && MainList.Columns[e.ColumnIndex].Name == "Value")
            {
                string colname = MainList["ColName", e.RowIndex].Value.ToString();
                if (colname != "")
                {
                    DataTable mDataSource = MyView.DataSource as DataTable;
                    // Reads the current DefaultView, so a filter already applied narrows the
                    // offered values. The true argument keeps one row per distinct value.
                    DataTable dtTemp = mDataSource.DefaultView.ToTable(true, colname);
                    Value.DisplayField = colname;
                    Value.SetFilterCol = colname;
                    Value.SetColName = colname;
                    Value.Dt = dtTemp;
                }
            }
            // A blank relation, as on the first row, is made read-only so it cannot be set.
            if (MainList.Columns[e.ColumnIndex].Name == "Relate")
            {
                // A DBNull relation also gives "" here, so the cell is locked the same way as an
                // empty one.
                if (MainList["Relate", e.RowIndex].Value.ToString() == "")
                {
                    MainList["Relate", e.RowIndex].ReadOnly = true;
                }
                else
                {
                    MainList["Relate", e.RowIndex].ReadOnly = false;
                }
            }
        }
        #endregion
	}
}
