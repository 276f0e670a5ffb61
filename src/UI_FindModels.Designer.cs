namespace ZenviNo
{
    partial class UI_FindModels
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.hWindow_Final1 = new QT.VisionWindow.HWindow_Final();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgv_matchResult = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.linkControls1 = new ZenviNo.LinkControls();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.button4 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_matchResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            this.SuspendLayout();
            // 
            // hWindow_Final1
            // 
            this.hWindow_Final1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hWindow_Final1.Size = new System.Drawing.Size(700, 500);
            this.hWindow_Final1.TabIndex = 0;
            this.hWindow_Final1.Name = "hWindow_Final1";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Size = new System.Drawing.Size(360, 500);
            this.panel1.TabIndex = 1;
            this.panel1.Name = "panel1";
            // 
            // dgv_matchResult
            // 
            this.dgv_matchResult.AllowUserToAddRows = false;
            this.dgv_matchResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_matchResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgv_matchResult.ReadOnly = true;
            this.dgv_matchResult.Size = new System.Drawing.Size(1060, 180);
            this.dgv_matchResult.TabIndex = 2;
            this.dgv_matchResult.Name = "dgv_matchResult";
            this.dgv_matchResult.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_matchResult_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "序号";
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.HeaderText = "模板序号";
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.HeaderText = "分数";
            this.Column3.Name = "Column3";
            // 
            // Column4
            // 
            this.Column4.HeaderText = "行";
            this.Column4.Name = "Column4";
            // 
            // Column5
            // 
            this.Column5.HeaderText = "列";
            this.Column5.Name = "Column5";
            // 
            // Column6
            // 
            this.Column6.HeaderText = "角度";
            this.Column6.Name = "Column6";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 12);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "输入图像";
            this.label1.Name = "label1";
            // 
            // linkControls1
            // 
            this.linkControls1.Location = new System.Drawing.Point(85, 8);
            this.linkControls1.Size = new System.Drawing.Size(260, 21);
            this.linkControls1.TabIndex = 0;
            this.linkControls1.Name = "linkControls1";
            this.linkControls1.SelectedIndexChanged += new System.EventHandler(this.linkControls1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(10, 40);
            this.groupBox1.Size = new System.Drawing.Size(340, 150);
            this.groupBox1.Text = "模板";
            this.groupBox1.Name = "groupBox1";
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(10, 20);
            this.listBox1.Size = new System.Drawing.Size(220, 120);
            this.listBox1.TabIndex = 0;
            this.listBox1.Name = "listBox1";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(245, 20);
            this.button1.Size = new System.Drawing.Size(85, 28);
            this.button1.TabIndex = 1;
            this.button1.Text = "添加";
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(245, 55);
            this.button2.Size = new System.Drawing.Size(85, 28);
            this.button2.TabIndex = 2;
            this.button2.Text = "删除";
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(245, 90);
            this.button3.Size = new System.Drawing.Size(85, 28);
            this.button3.TabIndex = 3;
            this.button3.Text = "设置";
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(10, 200);
            this.groupBox2.Size = new System.Drawing.Size(340, 230);
            this.groupBox2.Text = "运行参数";
            this.groupBox2.Name = "groupBox2";
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(10, 20);
            this.checkBox1.Size = new System.Drawing.Size(105, 24);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "显示模板";
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(120, 20);
            this.checkBox2.Size = new System.Drawing.Size(105, 24);
            this.checkBox2.TabIndex = 2;
            this.checkBox2.Text = "显示十字";
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(230, 20);
            this.checkBox3.Size = new System.Drawing.Size(105, 24);
            this.checkBox3.TabIndex = 3;
            this.checkBox3.Text = "显示特征";
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(10, 50);
            this.checkBox4.Size = new System.Drawing.Size(105, 24);
            this.checkBox4.TabIndex = 4;
            this.checkBox4.Text = "显示序号";
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.Location = new System.Drawing.Point(120, 50);
            this.checkBox5.Size = new System.Drawing.Size(105, 24);
            this.checkBox5.TabIndex = 5;
            this.checkBox5.Text = "显示搜索区域";
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // checkBox6
            // 
            this.checkBox6.Location = new System.Drawing.Point(10, 170);
            this.checkBox6.Size = new System.Drawing.Size(105, 24);
            this.checkBox6.TabIndex = 6;
            this.checkBox6.Text = "向量点";
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 85);
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "排序";
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 115);
            this.label3.Size = new System.Drawing.Size(70, 20);
            this.label3.Text = "行列间距";
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 145);
            this.label4.Size = new System.Drawing.Size(70, 20);
            this.label4.Text = "匹配个数";
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(116, 173);
            this.label5.Size = new System.Drawing.Size(19, 20);
            this.label5.Text = "行";
            this.label5.Name = "label5";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(220, 173);
            this.label6.Size = new System.Drawing.Size(25, 20);
            this.label6.Text = "列";
            this.label6.Name = "label6";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(90, 82);
            this.comboBox1.Size = new System.Drawing.Size(120, 21);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.Items.AddRange(new object[] {
            "X",
            "Score"});
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(90, 112);
            this.numericUpDown1.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown1.TabIndex = 8;
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(90, 142);
            this.numericUpDown2.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown2.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDown2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown2.TabIndex = 9;
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.Location = new System.Drawing.Point(135, 170);
            this.numericUpDown3.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown3.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown3.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.numericUpDown3.TabIndex = 10;
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.Location = new System.Drawing.Point(245, 170);
            this.numericUpDown4.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown4.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown4.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.numericUpDown4.TabIndex = 11;
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(10, 440);
            this.button4.Size = new System.Drawing.Size(340, 32);
            this.button4.TabIndex = 4;
            this.button4.Text = "运行";
            this.button4.Name = "button4";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.linkControls1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Controls.Add(this.checkBox3);
            this.groupBox2.Controls.Add(this.checkBox4);
            this.groupBox2.Controls.Add(this.checkBox5);
            this.groupBox2.Controls.Add(this.checkBox6);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Controls.Add(this.numericUpDown1);
            this.groupBox2.Controls.Add(this.numericUpDown2);
            this.groupBox2.Controls.Add(this.numericUpDown3);
            this.groupBox2.Controls.Add(this.numericUpDown4);
            this.dgv_matchResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            // 
            // UI_FindModels
            // 
            this.ClientSize = new System.Drawing.Size(1060, 680);
            this.Controls.Add(this.hWindow_Final1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dgv_matchResult);
            this.Name = "UI_FindModels";
            this.Text = "形状匹配";
            this.Load += new System.EventHandler(this.UI_FindModels_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_matchResult)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal QT.VisionWindow.HWindow_Final hWindow_Final1;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.DataGridView dgv_matchResult;
        internal System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        internal System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        internal System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        internal System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        internal System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        internal System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        internal System.Windows.Forms.Label label1;
        internal ZenviNo.LinkControls linkControls1;
        internal System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.ListBox listBox1;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.Button button3;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.CheckBox checkBox1;
        internal System.Windows.Forms.CheckBox checkBox2;
        internal System.Windows.Forms.CheckBox checkBox3;
        internal System.Windows.Forms.CheckBox checkBox4;
        internal System.Windows.Forms.CheckBox checkBox5;
        internal System.Windows.Forms.CheckBox checkBox6;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.ComboBox comboBox1;
        internal System.Windows.Forms.NumericUpDown numericUpDown1;
        internal System.Windows.Forms.NumericUpDown numericUpDown2;
        internal System.Windows.Forms.NumericUpDown numericUpDown3;
        internal System.Windows.Forms.NumericUpDown numericUpDown4;
        internal System.Windows.Forms.Button button4;
    }
}
