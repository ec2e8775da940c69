namespace DalsaBex
{
    partial class DL_Form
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
            this.Step1 = new System.Windows.Forms.Button();
            this.FileNameText = new System.Windows.Forms.TextBox();
            this.Step2 = new System.Windows.Forms.Button();
            this.Step3 = new System.Windows.Forms.Button();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.LogText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Step1
            // 
            this.Step1.Location = new System.Drawing.Point(12, 12);
            this.Step1.Name = "Step1";
            this.Step1.Size = new System.Drawing.Size(150, 23);
            this.Step1.Text = "Step 1: Select File";
            this.Step1.Click += new System.EventHandler(this.Step1_Click);
            // 
            // FileNameText
            // 
            this.FileNameText.Location = new System.Drawing.Point(168, 14);
            this.FileNameText.Name = "FileNameText";
            this.FileNameText.ReadOnly = true;
            this.FileNameText.Size = new System.Drawing.Size(320, 20);
            // 
            // Step2
            // 
            this.Step2.Location = new System.Drawing.Point(12, 41);
            this.Step2.Name = "Step2";
            this.Step2.Size = new System.Drawing.Size(150, 23);
            this.Step2.Text = "Step 2: Load File";
            this.Step2.Click += new System.EventHandler(this.Step2_Click);
            // 
            // Step3
            // 
            this.Step3.Enabled = false;
            this.Step3.Location = new System.Drawing.Point(12, 70);
            this.Step3.Name = "Step3";
            this.Step3.Size = new System.Drawing.Size(150, 23);
            this.Step3.Text = "Step 3: Download to Board";
            this.Step3.Click += new System.EventHandler(this.Step3_Click);
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(168, 45);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(320, 13);
            // 
            // LogText
            // 
            this.LogText.Location = new System.Drawing.Point(12, 100);
            this.LogText.Multiline = true;
            this.LogText.Name = "LogText";
            this.LogText.ReadOnly = true;
            this.LogText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogText.Size = new System.Drawing.Size(476, 150);
            // 
            // DL_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 262);
            this.Controls.Add(this.Step1);
            this.Controls.Add(this.FileNameText);
            this.Controls.Add(this.Step2);
            this.Controls.Add(this.Step3);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.LogText);
            this.Name = "DL_Form";
            this.Text = "Firmware Download";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DL_Form_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button Step1;
        private System.Windows.Forms.TextBox FileNameText;
        private System.Windows.Forms.Button Step2;
        private System.Windows.Forms.Button Step3;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.TextBox LogText;
    }
}
