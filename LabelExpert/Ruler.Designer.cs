namespace LabelExpert
{
    partial class Ruler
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
            this.SuspendLayout();
            // 
            // Ruler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "Ruler";
            this.Size = new System.Drawing.Size(198, 33);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Ruler_Paint);
            this.ResumeLayout(false);
        }
    }
}
