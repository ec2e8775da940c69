namespace DalsaBex
{
    partial class FormTemplate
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MessageText = new System.Windows.Forms.TextBox();
            this.ErrorNodeLabel = new System.Windows.Forms.Label();
            this.BoardPic = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.IDString = new System.Windows.Forms.TextBox();
            this.AddrText = new System.Windows.Forms.TextBox();
            this.SerialNumText = new System.Windows.Forms.TextBox();
            this.BTypeText = new System.Windows.Forms.TextBox();
            this.PCodeText = new System.Windows.Forms.TextBox();
            this.StartDiag = new System.Windows.Forms.Button();
            this.StartConf = new System.Windows.Forms.Button();
            this.StartDL = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BoardPic)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.IDString);
            this.groupBox1.Controls.Add(this.AddrText);
            this.groupBox1.Controls.Add(this.SerialNumText);
            this.groupBox1.Controls.Add(this.BTypeText);
            this.groupBox1.Controls.Add(this.PCodeText);
            this.groupBox1.Controls.Add(this.MessageText);
            this.groupBox1.Controls.Add(this.ErrorNodeLabel);
            this.groupBox1.Controls.Add(this.StartDiag);
            this.groupBox1.Controls.Add(this.StartConf);
            this.groupBox1.Controls.Add(this.StartDL);
            this.groupBox1.Controls.Add(this.BoardPic);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(481, 214);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Board";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(6, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.Text = "ID:";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(6, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.Text = "Address:";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(130, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.Text = "Serial:";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.Location = new System.Drawing.Point(6, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.Text = "Type:";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label6.Location = new System.Drawing.Point(130, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.Text = "Code:";
            // 
            // IDString
            // 
            this.IDString.BackColor = System.Drawing.Color.Black;
            this.IDString.ForeColor = System.Drawing.Color.White;
            this.IDString.Location = new System.Drawing.Point(43, 16);
            this.IDString.Name = "IDString";
            this.IDString.ReadOnly = true;
            this.IDString.Size = new System.Drawing.Size(123, 20);
            this.IDString.Text = "";
            this.IDString.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // AddrText
            // 
            this.AddrText.BackColor = System.Drawing.Color.Black;
            this.AddrText.ForeColor = System.Drawing.Color.White;
            this.AddrText.Location = new System.Drawing.Point(58, 40);
            this.AddrText.Name = "AddrText";
            this.AddrText.ReadOnly = true;
            this.AddrText.Size = new System.Drawing.Size(66, 20);
            this.AddrText.Text = "";
            this.AddrText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SerialNumText
            // 
            this.SerialNumText.BackColor = System.Drawing.Color.Black;
            this.SerialNumText.ForeColor = System.Drawing.Color.White;
            this.SerialNumText.Location = new System.Drawing.Point(172, 40);
            this.SerialNumText.Name = "SerialNumText";
            this.SerialNumText.ReadOnly = true;
            this.SerialNumText.Size = new System.Drawing.Size(126, 20);
            this.SerialNumText.Text = "";
            this.SerialNumText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BTypeText
            // 
            this.BTypeText.BackColor = System.Drawing.Color.Black;
            this.BTypeText.ForeColor = System.Drawing.Color.White;
            this.BTypeText.Location = new System.Drawing.Point(58, 64);
            this.BTypeText.Name = "BTypeText";
            this.BTypeText.ReadOnly = true;
            this.BTypeText.Size = new System.Drawing.Size(66, 20);
            this.BTypeText.Text = "0";
            this.BTypeText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PCodeText
            // 
            this.PCodeText.BackColor = System.Drawing.Color.Black;
            this.PCodeText.ForeColor = System.Drawing.Color.White;
            this.PCodeText.Location = new System.Drawing.Point(172, 64);
            this.PCodeText.Name = "PCodeText";
            this.PCodeText.ReadOnly = true;
            this.PCodeText.Size = new System.Drawing.Size(126, 20);
            this.PCodeText.Text = "0";
            this.PCodeText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // StartDiag
            // 
            this.StartDiag.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.StartDiag.ForeColor = System.Drawing.Color.Black;
            this.StartDiag.Location = new System.Drawing.Point(6, 134);
            this.StartDiag.Name = "StartDiag";
            this.StartDiag.Size = new System.Drawing.Size(292, 23);
            this.StartDiag.Text = "Enter Diagnostic Mode";
            this.StartDiag.UseVisualStyleBackColor = false;
            this.StartDiag.Click += new System.EventHandler(this.StartDiag_Click);
            // 
            // StartConf
            // 
            this.StartConf.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.StartConf.ForeColor = System.Drawing.Color.Black;
            this.StartConf.Location = new System.Drawing.Point(6, 158);
            this.StartConf.Name = "StartConf";
            this.StartConf.Size = new System.Drawing.Size(292, 23);
            this.StartConf.Text = "Enter Configuration Mode";
            this.StartConf.UseVisualStyleBackColor = false;
            this.StartConf.Click += new System.EventHandler(this.StartConf_Click);
            // 
            // StartDL
            // 
            this.StartDL.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.StartDL.ForeColor = System.Drawing.Color.Black;
            this.StartDL.Location = new System.Drawing.Point(6, 182);
            this.StartDL.Name = "StartDL";
            this.StartDL.Size = new System.Drawing.Size(292, 23);
            this.StartDL.Text = "Firmware Download";
            this.StartDL.UseVisualStyleBackColor = false;
            this.StartDL.Click += new System.EventHandler(this.StartDL_Click);
            // 
            // MessageText
            // 
            this.MessageText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.MessageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MessageText.ForeColor = System.Drawing.Color.White;
            this.MessageText.Location = new System.Drawing.Point(6, 90);
            this.MessageText.Multiline = true;
            this.MessageText.Name = "MessageText";
            this.MessageText.ReadOnly = true;
            this.MessageText.Size = new System.Drawing.Size(292, 40);
            // 
            // ErrorNodeLabel
            // 
            this.ErrorNodeLabel.ForeColor = System.Drawing.Color.Red;
            this.ErrorNodeLabel.Location = new System.Drawing.Point(6, 88);
            this.ErrorNodeLabel.Name = "ErrorNodeLabel";
            this.ErrorNodeLabel.Size = new System.Drawing.Size(292, 16);
            this.ErrorNodeLabel.Text = "This node could not claim an address.";
            this.ErrorNodeLabel.Visible = false;
            // 
            // BoardPic
            // 
            this.BoardPic.Location = new System.Drawing.Point(304, 19);
            this.BoardPic.Name = "BoardPic";
            this.BoardPic.Size = new System.Drawing.Size(162, 143);
            this.BoardPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.BoardPic.TabStop = false;
            // 
            // FormTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(506, 238);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormTemplate";
            this.ResizeEnd += new System.EventHandler(this.FormTemplate_ResizeEnd);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BoardPic)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.TextBox MessageText;
        public System.Windows.Forms.Label ErrorNodeLabel;
        public System.Windows.Forms.PictureBox BoardPic;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox IDString;
        private System.Windows.Forms.TextBox AddrText;
        private System.Windows.Forms.TextBox SerialNumText;
        private System.Windows.Forms.TextBox BTypeText;
        private System.Windows.Forms.TextBox PCodeText;
        private System.Windows.Forms.Button StartDiag;
        public System.Windows.Forms.Button StartConf;
        private System.Windows.Forms.Button StartDL;
    }
}
