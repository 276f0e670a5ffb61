namespace ZenviNo
{
    partial class UI_Tool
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.toolView = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.jobView = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.hwc_imageWindow = new QT.VisionWindow.HWindow_Final();
            this.uI_Out1 = new ZenviNo.UI_Out();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1024, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "文件";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "打开图像";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "打开方案";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "保存方案";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "运行一次";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripMenuItem8});
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "语言";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "中文";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Text = "English";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.toolView);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.jobView);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(220, 560);
            this.panel1.TabIndex = 1;
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Name = "listBox1";
            this.listBox1.TabIndex = 5;
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(220, 20);
            this.label3.Text = "流程工具";
            // 
            // toolView
            // 
            this.toolView.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolView.Name = "toolView";
            this.toolView.Size = new System.Drawing.Size(220, 150);
            this.toolView.TabIndex = 3;
            this.toolView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.toolView_NodeMouseDoubleClick);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 20);
            this.label2.Text = "工具箱";
            // 
            // jobView
            // 
            this.jobView.Dock = System.Windows.Forms.DockStyle.Top;
            this.jobView.HideSelection = false;
            this.jobView.Name = "jobView";
            this.jobView.Size = new System.Drawing.Size(220, 100);
            this.jobView.TabIndex = 1;
            this.jobView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.jobView_AfterSelect);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 20);
            this.label1.Text = "流程";
            // 
            // hwc_imageWindow
            // 
            this.hwc_imageWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hwc_imageWindow.Name = "hwc_imageWindow";
            this.hwc_imageWindow.Size = new System.Drawing.Size(804, 560);
            this.hwc_imageWindow.TabIndex = 2;
            // 
            // uI_Out1
            // 
            this.uI_Out1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uI_Out1.Name = "uI_Out1";
            this.uI_Out1.Size = new System.Drawing.Size(1024, 120);
            this.uI_Out1.TabIndex = 3;
            // 
            // UI_Tool
            // 
            this.ClientSize = new System.Drawing.Size(1024, 704);
            this.Controls.Add(this.hwc_imageWindow);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uI_Out1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "UI_Tool";
            this.Text = "ZenviNo";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.MenuStrip menuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.ListBox listBox1;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TreeView toolView;
        internal System.Windows.Forms.Label label2;
        public System.Windows.Forms.TreeView jobView;
        internal System.Windows.Forms.Label label1;
        public QT.VisionWindow.HWindow_Final hwc_imageWindow;
        internal ZenviNo.UI_Out uI_Out1;
    }
}
