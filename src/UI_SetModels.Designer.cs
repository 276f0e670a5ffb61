namespace ZenviNo
{
    partial class UI_SetModels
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
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbx_searchRegionType = new ZenviNo.ComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // hWindow_Final1
            // 
            this.hWindow_Final1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hWindow_Final1.Size = new System.Drawing.Size(700, 560);
            this.hWindow_Final1.TabIndex = 0;
            this.hWindow_Final1.Name = "hWindow_Final1";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Size = new System.Drawing.Size(320, 560);
            this.panel1.TabIndex = 1;
            this.panel1.Name = "panel1";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(10, 10);
            this.propertyGrid1.Size = new System.Drawing.Size(300, 300);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(10, 320);
            this.button1.Size = new System.Drawing.Size(90, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = "绘制区域";
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(110, 320);
            this.button2.Size = new System.Drawing.Size(90, 30);
            this.button2.TabIndex = 2;
            this.button2.Text = "创建模板";
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(10, 360);
            this.groupBox1.Size = new System.Drawing.Size(300, 85);
            this.groupBox1.Text = "屏蔽";
            this.groupBox1.Name = "groupBox1";
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(10, 20);
            this.checkBox1.Size = new System.Drawing.Size(80, 24);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "屏蔽";
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(10, 50);
            this.radioButton1.Size = new System.Drawing.Size(60, 24);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.Text = "无";
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(70, 50);
            this.radioButton2.Size = new System.Drawing.Size(60, 24);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "涂抹";
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(140, 50);
            this.radioButton3.Size = new System.Drawing.Size(60, 24);
            this.radioButton3.TabIndex = 3;
            this.radioButton3.Text = "擦除";
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(220, 45);
            this.button3.Size = new System.Drawing.Size(90, 30);
            this.button3.TabIndex = 3;
            this.button3.Text = "编辑屏蔽";
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(210, 320);
            this.button4.Size = new System.Drawing.Size(90, 30);
            this.button4.TabIndex = 4;
            this.button4.Text = "复位";
            this.button4.Name = "button4";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 463);
            this.label1.Size = new System.Drawing.Size(75, 20);
            this.label1.Text = "搜索区域";
            this.label1.Name = "label1";
            // 
            // cbx_searchRegionType
            // 
            this.cbx_searchRegionType.Location = new System.Drawing.Point(90, 460);
            this.cbx_searchRegionType.Size = new System.Drawing.Size(150, 21);
            this.cbx_searchRegionType.TabIndex = 6;
            this.cbx_searchRegionType.Name = "cbx_searchRegionType";
            this.cbx_searchRegionType.SelectedIndexChanged += new System.EventHandler(this.cbx_searchRegionType_SelectedIndexChanged);
            this.cbx_searchRegionType.Items.AddRange(new object[] {
            "矩形",
            "仿射矩形",
            "圆",
            "多点",
            "无"});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 500);
            this.label2.Size = new System.Drawing.Size(75, 20);
            this.label2.Text = "状态";
            this.label2.Name = "label2";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(90, 500);
            this.label14.Size = new System.Drawing.Size(220, 20);
            this.label14.Text = "无";
            this.label14.Name = "label14";
            this.panel1.Controls.Add(this.propertyGrid1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cbx_searchRegionType);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.button3);
            // 
            // UI_SetModels
            // 
            this.ClientSize = new System.Drawing.Size(1020, 560);
            this.Controls.Add(this.hWindow_Final1);
            this.Controls.Add(this.panel1);
            this.Name = "UI_SetModels";
            this.Text = "模板设置";
            this.Load += new System.EventHandler(this.UI_SetModels_Load);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal QT.VisionWindow.HWindow_Final hWindow_Final1;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.PropertyGrid propertyGrid1;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.CheckBox checkBox1;
        internal System.Windows.Forms.RadioButton radioButton1;
        internal System.Windows.Forms.RadioButton radioButton2;
        internal System.Windows.Forms.RadioButton radioButton3;
        internal System.Windows.Forms.Button button3;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.Label label1;
        internal ZenviNo.ComboBoxEx cbx_searchRegionType;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label label14;
    }
}
