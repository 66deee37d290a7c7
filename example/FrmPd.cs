using System;
using System.Drawing;
using System.Windows.Forms;
using customs_bll;
using MyControls;

namespace Example
{
    // Pd_m's records of the organisation in a MyDataGridView; 查询 narrows them through ReturnWhere.
    public class FrmPd : Form
    {
        public MyDataGridView Grid = new MyDataGridView();
        private Button Btn_Query = new Button();
        private PdLogic Logic = new PdLogic();
        private string Where = "";

        public FrmPd()
        {
            Name = "FrmPd";
            Text = "盘点";
            ClientSize = new Size(760, 460);
            Btn_Query.Name = "Btn_Query";
            Btn_Query.Text = "查询";
            Btn_Query.Location = new Point(12, 8);
            Btn_Query.Click += new EventHandler(Btn_Query_Click);
            Grid.Name = "Grid";
            Grid.Location = new Point(12, 40);
            Grid.Size = new Size(736, 408);
            Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Grid.IsSort = true;
            Grid.Numno = true;
            Grid.RowHeadersWidth = 50;
            // Must match the name of the checkbox column added next.
            Grid.SelectColName = "Sel";
            Grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Sel", HeaderText = "选择", TrueValue = 1, FalseValue = 0 });
            // DataPropertyName binds each column to a RetrieveRowList field. Sel has none, so it
            // stays unbound.
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "TableID", HeaderText = "编号", DataPropertyName = "TableID" });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "StoreCode", HeaderText = "仓库编码", DataPropertyName = "StoreCode", ValueType = typeof(int) });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "StoreName", HeaderText = "仓库名称", DataPropertyName = "StoreName" });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "PD_DcName", HeaderText = "申报单位", DataPropertyName = "PD_DcName" });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "PD_RepName", HeaderText = "报关单位", DataPropertyName = "PD_RepName" });
            Controls.Add(Btn_Query);
            Controls.Add(Grid);
            Reload();
            // SetCol runs when the form is first shown, after the constructor has loaded the data.
            Shown += delegate { Grid.SetCol(); };
        }

        private void Reload()
        {
            // Where and ColSort are appended verbatim after "OrgId = n", so each must be empty or
            // continue valid SQL from that point.
            Grid.DataSource = Logic.RetrieveRowList("OrgId = " + GlobaVariable.Var.Orgid + Where + Grid.ColSort());
        }

        private void Btn_Query_Click(object sender, EventArgs e)
        {
            // Replaces the previous filter rather than adding to it.
            Where = Grid.ReturnWhere();
            Reload();
        }
    }
}
