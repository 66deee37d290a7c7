using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 复选框单元格: 值等于 TrueValue 或 FalseValue 时读作勾选或不勾选
    /// </summary>
    internal class MyCheckBoxCell : DataGridViewCheckBoxCell
    {
        // Mono's check box cell draws, toggles and begins an edit from bool values only, so a
        // column that holds 1 and 0 shows unticked; .NET reads TrueValue as ticked. The values
        // compare as text, so 1 matches "1"; what is stored stays as it is.
        protected override object GetValue(int rowIndex)
        {
            object v_value = base.GetValue(rowIndex);
            if (v_value == null) return null;
            if (TrueValue != null && v_value.ToString() == TrueValue.ToString()) return true;
            if (FalseValue != null && v_value.ToString() == FalseValue.ToString()) return false;
            return v_value;
        }

        public override object GetEditingCellFormattedValue(DataGridViewDataErrorContexts context)
        {
            // An edit the user has not changed gives the value the row holds now: Mono finds a
            // bound row by its index, so a re-sort during the edit would hand it another row.
            if (!EditingCellValueChanged) return true.Equals(GetValue(RowIndex));
            return base.GetEditingCellFormattedValue(context);
        }
    }
}
