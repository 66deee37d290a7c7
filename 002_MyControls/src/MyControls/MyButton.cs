using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class MyButton : Button
    {
    }
}
