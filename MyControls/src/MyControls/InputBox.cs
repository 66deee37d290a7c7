using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 表格查询框
    /// </summary>
    public class InputBox : Form
    {
        private DataGridView MyView;
        private TextBox TxtFind;
        private MyButton Btn_Find;

        public InputBox(DataGridView argView)
        {
            MyView = argView;
            TxtFind = new TextBox();
            TxtFind.Name = "TxtFind";
            TxtFind.Location = new Point(12, 12);
            TxtFind.Size = new Size(200, 21);
            Btn_Find = new MyButton();
            Btn_Find.Name = "Btn_Find";
            Btn_Find.Location = new Point(220, 10);
            Btn_Find.Size = new Size(75, 24);
            Btn_Find.Text = "查找下一个";
            Btn_Find.Click += new EventHandler(Btn_Find_Click);
            Controls.Add(TxtFind);
            Controls.Add(Btn_Find);
            AcceptButton = Btn_Find;
            ClientSize = new Size(307, 46);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "查询";
        }

        private void Btn_Find_Click(object sender, EventArgs e)
        {
            string strFind = TxtFind.Text;
            if (strFind == "")
            {
                MessageBox.Show("请输入查询内容!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Cells are read row by row, starting after the current cell; hidden columns are passed over.
            int cols = MyView.ColumnCount;
            int start = MyView.CurrentCell == null ? 0 : MyView.CurrentCell.RowIndex * cols + MyView.CurrentCell.ColumnIndex + 1;
            for (int i = start; i < MyView.RowCount * cols; i++)
            {
                DataGridViewCell cell = MyView[i % cols, i / cols];
                if (cell.Visible && cell.FormattedValue != null && cell.FormattedValue.ToString().Contains(strFind))
                {
                    MyView.CurrentCell = cell;
                    return;
                }
            }
            MessageBox.Show("找不到\"" + strFind + "\"!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
