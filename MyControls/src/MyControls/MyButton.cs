using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class MyButton : Button
    {
        protected override bool ProcessMnemonic(char charCode)
        {
            // .NET validates the focused control before a mnemonic's click, which ends a grid's
            // open edit, and leaves the focus there; Mono clicks at once, so the focus comes here
            // and goes back first.
            Form v_form = FindForm();
            if (CanSelect && IsMnemonic(charCode, Text) && v_form != null)
            {
                Control v_active = v_form.ActiveControl;
                Focus();
                if (v_active != null) v_active.Focus();
            }
            return base.ProcessMnemonic(charCode);
        }
    }
}
