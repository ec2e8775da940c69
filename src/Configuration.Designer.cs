namespace DalsaBex
{
    partial class Configuration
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Configuration));
            this.label5 = new System.Windows.Forms.Label();
            this.MessageText = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.IDString = new System.Windows.Forms.TextBox();
            this.BoardPic = new System.Windows.Forms.PictureBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.StartDiag = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.HelpProviderHG = new System.Windows.Forms.HelpProvider();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BoardPic)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(12, 199);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(481, 23);
            this.label5.TabIndex = 19;
            this.label5.Text = "Configuration";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MessageText
            // 
            this.MessageText.AcceptsReturn = true;
            this.MessageText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.MessageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MessageText.ForeColor = System.Drawing.Color.White;
            this.HelpProviderHG.SetHelpKeyword(this.MessageText, "Configuration_1.htm#MessageText");
            this.HelpProviderHG.SetHelpNavigator(this.MessageText, System.Windows.Forms.HelpNavigator.Topic);
            this.MessageText.Location = new System.Drawing.Point(6, 50);
            this.MessageText.Multiline = true;
            this.MessageText.Name = "MessageText";
            this.MessageText.ReadOnly = true;
            this.HelpProviderHG.SetShowHelp(this.MessageText, true);
            this.MessageText.Size = new System.Drawing.Size(292, 40);
            this.MessageText.TabIndex = 23;
            this.MessageText.TextChanged += new System.EventHandler(this.MessageText_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.IDString);
            this.groupBox1.Controls.Add(this.BoardPic);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.MessageText);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.StartDiag);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(481, 178);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dynamic Configuration";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(16, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "ID:";
            // 
            // IDString
            // 
            this.IDString.BackColor = System.Drawing.Color.Black;
            this.IDString.ForeColor = System.Drawing.Color.White;
            this.HelpProviderHG.SetHelpKeyword(this.IDString, "Configuration_1.htm#label2");
            this.HelpProviderHG.SetHelpNavigator(this.IDString, System.Windows.Forms.HelpNavigator.Topic);
            this.IDString.Location = new System.Drawing.Point(43, 16);
            this.IDString.Name = "IDString";
            this.IDString.ReadOnly = true;
            this.HelpProviderHG.SetShowHelp(this.IDString, true);
            this.IDString.Size = new System.Drawing.Size(123, 20);
            this.IDString.TabIndex = 27;
            this.IDString.Text = "0";
            this.IDString.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BoardPic
            // 
            this.BoardPic.Location = new System.Drawing.Point(304, 19);
            this.BoardPic.Name = "BoardPic";
            this.BoardPic.Size = new System.Drawing.Size(162, 143);
            this.BoardPic.TabIndex = 26;
            this.BoardPic.TabStop = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.HelpProviderHG.SetHelpKeyword(this.button2, "Configuration_1.htm#button2");
            this.HelpProviderHG.SetHelpNavigator(this.button2, System.Windows.Forms.HelpNavigator.Topic);
            this.button2.Location = new System.Drawing.Point(6, 96);
            this.button2.Name = "button2";
            this.HelpProviderHG.SetShowHelp(this.button2, true);
            this.button2.Size = new System.Drawing.Size(292, 23);
            this.button2.TabIndex = 25;
            this.button2.Text = "Load Configuration from File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button1.Enabled = false;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.HelpProviderHG.SetHelpKeyword(this.button1, "Configuration_1.htm#button1");
            this.HelpProviderHG.SetHelpNavigator(this.button1, System.Windows.Forms.HelpNavigator.Topic);
            this.button1.Location = new System.Drawing.Point(6, 144);
            this.button1.Name = "button1";
            this.HelpProviderHG.SetShowHelp(this.button1, true);
            this.button1.Size = new System.Drawing.Size(292, 23);
            this.button1.TabIndex = 24;
            this.button1.Text = "Save Configuration to File (with option to Board)";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // StartDiag
            // 
            this.StartDiag.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.StartDiag.ForeColor = System.Drawing.Color.Black;
            this.HelpProviderHG.SetHelpKeyword(this.StartDiag, "Configuration_1.htm#StartDiag");
            this.HelpProviderHG.SetHelpNavigator(this.StartDiag, System.Windows.Forms.HelpNavigator.Topic);
            this.StartDiag.Location = new System.Drawing.Point(6, 120);
            this.StartDiag.Name = "StartDiag";
            this.HelpProviderHG.SetShowHelp(this.StartDiag, true);
            this.StartDiag.Size = new System.Drawing.Size(292, 23);
            this.StartDiag.TabIndex = 23;
            this.StartDiag.Text = "Load Configuration directly from Board";
            this.StartDiag.UseVisualStyleBackColor = false;
            this.StartDiag.Click += new System.EventHandler(this.StartDiag_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // HelpProviderHG
            // 
            this.HelpProviderHG.HelpNamespace = "DalsaBex.chm";
            // 
            // Configuration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(506, 237);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label5);
            this.HelpProviderHG.SetHelpKeyword(this, "Configuration_1.htm");
            this.HelpProviderHG.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Configuration";
            this.HelpProviderHG.SetShowHelp(this, true);
            this.Text = "Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Configuration_FormClosing);
            this.Load += new System.EventHandler(this.Configuration_Load);
            this.ResizeEnd += new System.EventHandler(this.Configuration_ResizeEnd);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BoardPic)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox MessageText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button StartDiag;
        public System.Windows.Forms.PictureBox BoardPic;
        private System.Windows.Forms.TextBox IDString;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.HelpProvider HelpProviderHG;
    }
}
