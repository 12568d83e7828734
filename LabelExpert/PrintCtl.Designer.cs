namespace LabelExpert
{
    partial class PrintCtl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintCtl));
            this.toolMain = new System.Windows.Forms.ToolStrip();
            this.btnPrintDemo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtLeftMargin = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtTopMargin = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnTest = new System.Windows.Forms.ToolStripButton();
            this.cvs = new Canvas();
            this.toolMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolMain
            // 
            this.toolMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrintDemo,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.txtLeftMargin,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.txtTopMargin,
            this.toolStripLabel4,
            this.btnTest});
            this.toolMain.Location = new System.Drawing.Point(0, 0);
            this.toolMain.Name = "toolMain";
            this.toolMain.Size = new System.Drawing.Size(695, 25);
            this.toolMain.TabIndex = 1;
            this.toolMain.Text = "打印样张";
            // 
            // btnPrintDemo
            // 
            this.btnPrintDemo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPrintDemo.ForeColor = System.Drawing.Color.Blue;
            this.btnPrintDemo.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintDemo.Image")));
            this.btnPrintDemo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrintDemo.Name = "btnPrintDemo";
            this.btnPrintDemo.Size = new System.Drawing.Size(60, 22);
            this.btnPrintDemo.Text = "打印样张";
            this.btnPrintDemo.Click += new System.EventHandler(this.btnPrintDemo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(80, 22);
            this.toolStripLabel1.Text = "左边距偏移：";
            // 
            // txtLeftMargin
            // 
            this.txtLeftMargin.Name = "txtLeftMargin";
            this.txtLeftMargin.Size = new System.Drawing.Size(100, 25);
            this.txtLeftMargin.Text = "0";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel3.Text = "毫米";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(80, 22);
            this.toolStripLabel2.Text = "顶边距偏移：";
            // 
            // txtTopMargin
            // 
            this.txtTopMargin.Name = "txtTopMargin";
            this.txtTopMargin.Size = new System.Drawing.Size(100, 25);
            this.txtTopMargin.Text = "0";
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel4.Text = "毫米";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cvs);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(695, 482);
            this.panel1.TabIndex = 2;
            // 
            // btnTest
            // 
            this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
            this.btnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(36, 22);
            this.btnTest.Text = "居中";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // cvs
            // 
            this.cvs.BackColor = System.Drawing.Color.LightGray;
            this.cvs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cvs.IsBlank = true;
            this.cvs.IsDirty = false;
            this.cvs.Location = new System.Drawing.Point(0, 0);
            this.cvs.MovingMode = false;
            this.cvs.Name = "cvs";
            this.cvs.Size = new System.Drawing.Size(695, 482);
            this.cvs.TabIndex = 0;
            this.cvs.Zoom = 1F;
            // 
            // PrintCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolMain);
            this.Name = "PrintCtl";
            this.Size = new System.Drawing.Size(695, 507);
            this.toolMain.ResumeLayout(false);
            this.toolMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolMain;
        private System.Windows.Forms.ToolStripButton btnPrintDemo;
        private Canvas cvs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtLeftMargin;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox txtTopMargin;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton btnTest;
    }
}
