using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 下拉选择列: 单元格以 DataWindow 编辑, 列出 Dt 的行
    /// </summary>
    public class DataGridViewDataWindowColumn : DataGridViewColumn
    {
        public DataGridViewDataWindowColumn() : base(new DataGridViewDataWindowCell())
        {
        }
        /// <summary>
        /// 下拉列表的数据
        /// </summary>
        public DataTable Dt { get; set; }
        /// <summary>
        /// 下拉列表显示的字段
        /// </summary>
        public string DisplayField { get; set; }
        /// <summary>
        /// 选中行后写入单元格的字段
        /// </summary>
        public string SetColName { get; set; }
        /// <summary>
        /// 输入时用来筛选下拉列表的字段
        /// </summary>
        public string SetFilterCol { get; set; }
        /// <summary>
        /// 是否接受列表中没有的输入; false 时只接受从列表选中的值
        /// </summary>
        public bool IsExists { get; set; }
    }

    public class DataGridViewDataWindowCell : DataGridViewCell
    {
        public override Type EditType
        {
            get { return typeof(DataWindow); }
        }
        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }
        public override Type ValueType
        {
            get { return base.ValueType ?? typeof(string); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ((DataWindow)DataGridView.EditingControl).SetText(initialFormattedValue as string ?? "");
        }

        public override void DetachEditingControl()
        {
            base.DetachEditingControl();
            // Mono's base leaves the DataWindow shown over the cell after a commit, where typing
            // reaches no edit; .NET's base has already taken it out. InitializeEditingControl
            // shows it again.
            DataGridView.EditingControl.Visible = false;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            using (SolidBrush b = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
            {
                graphics.FillRectangle(b, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, cellBounds,
                selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
