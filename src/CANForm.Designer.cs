namespace DalsaBex
{
    partial class CANForm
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
            this.Connect = new System.Windows.Forms.Button();
            this.WhosThere = new System.Windows.Forms.Button();
            this.ProcessLiveCAN = new System.Windows.Forms.CheckBox();
            this.InterfaceOKLabel = new System.Windows.Forms.Label();
            this.NoInterfaceLabel = new System.Windows.Forms.Label();
            this.InterfaceErrorLabel = new System.Windows.Forms.Label();
            this.SendErrorLabel = new System.Windows.Forms.Label();
            this.NoErrorsLabel = new System.Windows.Forms.Label();
            this.RXWarningLabel = new System.Windows.Forms.Label();
            this.TXWarningLabel = new System.Windows.Forms.Label();
            this.RXPassiveLabel = new System.Windows.Forms.Label();
            this.TXPassiveLabel = new System.Windows.Forms.Label();
            this.BusOffLabel = new System.Windows.Forms.Label();
            this.RX0OverflowLabel = new System.Windows.Forms.Label();
            this.RX1OverflowLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CANCount = new System.Windows.Forms.Label();
            this.CANData = new System.Windows.Forms.ListBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.CANErrorTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // Connect
            // 
            this.Connect.Location = new System.Drawing.Point(12, 12);
            this.Connect.Name = "Connect";
            this.Connect.Size = new System.Drawing.Size(112, 23);
            this.Connect.TabIndex = 0;
            this.Connect.Text = "Connect";
            this.Connect.Click += new System.EventHandler(this.Connect_Click);
            // 
            // WhosThere
            // 
            this.WhosThere.Location = new System.Drawing.Point(140, 12);
            this.WhosThere.Name = "WhosThere";
            this.WhosThere.Size = new System.Drawing.Size(112, 23);
            this.WhosThere.TabIndex = 1;
            this.WhosThere.Text = "Who's There";
            this.WhosThere.Click += new System.EventHandler(this.WhosThere_Click);
            // 
            // ProcessLiveCAN
            // 
            this.ProcessLiveCAN.Checked = true;
            this.ProcessLiveCAN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProcessLiveCAN.Location = new System.Drawing.Point(264, 14);
            this.ProcessLiveCAN.Name = "ProcessLiveCAN";
            this.ProcessLiveCAN.Size = new System.Drawing.Size(130, 20);
            this.ProcessLiveCAN.TabIndex = 2;
            this.ProcessLiveCAN.Text = "Process Live CAN";
            this.ProcessLiveCAN.CheckedChanged += new System.EventHandler(this.ProcessLiveCAN_CheckedChanged);
            // 
            // InterfaceOKLabel
            // 
            this.InterfaceOKLabel.BackColor = System.Drawing.Color.Green;
            this.InterfaceOKLabel.ForeColor = System.Drawing.Color.White;
            this.InterfaceOKLabel.Location = new System.Drawing.Point(12, 44);
            this.InterfaceOKLabel.Name = "InterfaceOKLabel";
            this.InterfaceOKLabel.Size = new System.Drawing.Size(112, 18);
            this.InterfaceOKLabel.Text = "Interface OK";
            this.InterfaceOKLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.InterfaceOKLabel.Visible = false;
            // 
            // NoInterfaceLabel
            // 
            this.NoInterfaceLabel.BackColor = System.Drawing.Color.Red;
            this.NoInterfaceLabel.ForeColor = System.Drawing.Color.White;
            this.NoInterfaceLabel.Location = new System.Drawing.Point(12, 44);
            this.NoInterfaceLabel.Name = "NoInterfaceLabel";
            this.NoInterfaceLabel.Size = new System.Drawing.Size(112, 18);
            this.NoInterfaceLabel.Text = "No Interface";
            this.NoInterfaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NoInterfaceLabel.Visible = false;
            // 
            // InterfaceErrorLabel
            // 
            this.InterfaceErrorLabel.BackColor = System.Drawing.Color.Red;
            this.InterfaceErrorLabel.ForeColor = System.Drawing.Color.White;
            this.InterfaceErrorLabel.Location = new System.Drawing.Point(12, 44);
            this.InterfaceErrorLabel.Name = "InterfaceErrorLabel";
            this.InterfaceErrorLabel.Size = new System.Drawing.Size(112, 18);
            this.InterfaceErrorLabel.Text = "Interface Error";
            this.InterfaceErrorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.InterfaceErrorLabel.Visible = false;
            // 
            // SendErrorLabel
            // 
            this.SendErrorLabel.BackColor = System.Drawing.Color.Red;
            this.SendErrorLabel.ForeColor = System.Drawing.Color.White;
            this.SendErrorLabel.Location = new System.Drawing.Point(12, 44);
            this.SendErrorLabel.Name = "SendErrorLabel";
            this.SendErrorLabel.Size = new System.Drawing.Size(112, 18);
            this.SendErrorLabel.Text = "Send Error";
            this.SendErrorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SendErrorLabel.Visible = false;
            // 
            // NoErrorsLabel
            // 
            this.NoErrorsLabel.BackColor = System.Drawing.Color.Green;
            this.NoErrorsLabel.ForeColor = System.Drawing.Color.White;
            this.NoErrorsLabel.Location = new System.Drawing.Point(140, 44);
            this.NoErrorsLabel.Name = "NoErrorsLabel";
            this.NoErrorsLabel.Size = new System.Drawing.Size(112, 18);
            this.NoErrorsLabel.Text = "No Errors";
            this.NoErrorsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NoErrorsLabel.Visible = false;
            // 
            // RXWarningLabel
            // 
            this.RXWarningLabel.BackColor = System.Drawing.Color.Red;
            this.RXWarningLabel.ForeColor = System.Drawing.Color.White;
            this.RXWarningLabel.Location = new System.Drawing.Point(258, 44);
            this.RXWarningLabel.Name = "RXWarningLabel";
            this.RXWarningLabel.Size = new System.Drawing.Size(112, 18);
            this.RXWarningLabel.Text = "RX Warning";
            this.RXWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RXWarningLabel.Visible = false;
            // 
            // TXWarningLabel
            // 
            this.TXWarningLabel.BackColor = System.Drawing.Color.Red;
            this.TXWarningLabel.ForeColor = System.Drawing.Color.White;
            this.TXWarningLabel.Location = new System.Drawing.Point(376, 44);
            this.TXWarningLabel.Name = "TXWarningLabel";
            this.TXWarningLabel.Size = new System.Drawing.Size(112, 18);
            this.TXWarningLabel.Text = "TX Warning";
            this.TXWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TXWarningLabel.Visible = false;
            // 
            // RXPassiveLabel
            // 
            this.RXPassiveLabel.BackColor = System.Drawing.Color.Red;
            this.RXPassiveLabel.ForeColor = System.Drawing.Color.White;
            this.RXPassiveLabel.Location = new System.Drawing.Point(140, 66);
            this.RXPassiveLabel.Name = "RXPassiveLabel";
            this.RXPassiveLabel.Size = new System.Drawing.Size(112, 18);
            this.RXPassiveLabel.Text = "RX Error Passive";
            this.RXPassiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RXPassiveLabel.Visible = false;
            // 
            // TXPassiveLabel
            // 
            this.TXPassiveLabel.BackColor = System.Drawing.Color.Red;
            this.TXPassiveLabel.ForeColor = System.Drawing.Color.White;
            this.TXPassiveLabel.Location = new System.Drawing.Point(258, 66);
            this.TXPassiveLabel.Name = "TXPassiveLabel";
            this.TXPassiveLabel.Size = new System.Drawing.Size(112, 18);
            this.TXPassiveLabel.Text = "TX Error Passive";
            this.TXPassiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TXPassiveLabel.Visible = false;
            // 
            // BusOffLabel
            // 
            this.BusOffLabel.BackColor = System.Drawing.Color.Red;
            this.BusOffLabel.ForeColor = System.Drawing.Color.White;
            this.BusOffLabel.Location = new System.Drawing.Point(376, 66);
            this.BusOffLabel.Name = "BusOffLabel";
            this.BusOffLabel.Size = new System.Drawing.Size(112, 18);
            this.BusOffLabel.Text = "Bus Off";
            this.BusOffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BusOffLabel.Visible = false;
            // 
            // RX0OverflowLabel
            // 
            this.RX0OverflowLabel.BackColor = System.Drawing.Color.Red;
            this.RX0OverflowLabel.ForeColor = System.Drawing.Color.White;
            this.RX0OverflowLabel.Location = new System.Drawing.Point(12, 66);
            this.RX0OverflowLabel.Name = "RX0OverflowLabel";
            this.RX0OverflowLabel.Size = new System.Drawing.Size(112, 18);
            this.RX0OverflowLabel.Text = "RX0 Overflow";
            this.RX0OverflowLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RX0OverflowLabel.Visible = false;
            // 
            // RX1OverflowLabel
            // 
            this.RX1OverflowLabel.BackColor = System.Drawing.Color.Red;
            this.RX1OverflowLabel.ForeColor = System.Drawing.Color.White;
            this.RX1OverflowLabel.Location = new System.Drawing.Point(12, 88);
            this.RX1OverflowLabel.Name = "RX1OverflowLabel";
            this.RX1OverflowLabel.Size = new System.Drawing.Size(112, 18);
            this.RX1OverflowLabel.Text = "RX1 Overflow";
            this.RX1OverflowLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RX1OverflowLabel.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(140, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 18);
            this.label1.Text = "Frames waiting:";
            // 
            // CANCount
            // 
            this.CANCount.Location = new System.Drawing.Point(258, 90);
            this.CANCount.Name = "CANCount";
            this.CANCount.Size = new System.Drawing.Size(60, 18);
            this.CANCount.Text = "0";
            // 
            // CANData
            // 
            this.CANData.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.CANData.Location = new System.Drawing.Point(12, 114);
            this.CANData.Name = "CANData";
            this.CANData.Size = new System.Drawing.Size(476, 212);
            this.CANData.TabIndex = 3;
            // 
            // timer1
            // 
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CANErrorTimer
            // 
            this.CANErrorTimer.Interval = 1000;
            this.CANErrorTimer.Tick += new System.EventHandler(this.CANErrorTimer_Tick);
            // 
            // CANForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 338);
            this.ControlBox = false;
            this.Controls.Add(this.Connect);
            this.Controls.Add(this.WhosThere);
            this.Controls.Add(this.ProcessLiveCAN);
            this.Controls.Add(this.InterfaceOKLabel);
            this.Controls.Add(this.NoInterfaceLabel);
            this.Controls.Add(this.InterfaceErrorLabel);
            this.Controls.Add(this.SendErrorLabel);
            this.Controls.Add(this.NoErrorsLabel);
            this.Controls.Add(this.RXWarningLabel);
            this.Controls.Add(this.TXWarningLabel);
            this.Controls.Add(this.RXPassiveLabel);
            this.Controls.Add(this.TXPassiveLabel);
            this.Controls.Add(this.BusOffLabel);
            this.Controls.Add(this.RX0OverflowLabel);
            this.Controls.Add(this.RX1OverflowLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CANCount);
            this.Controls.Add(this.CANData);
            this.Name = "CANForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(540, 0);
            this.Text = "CAN Monitor";
            this.Load += new System.EventHandler(this.CANForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button Connect;
        private System.Windows.Forms.Button WhosThere;
        private System.Windows.Forms.CheckBox ProcessLiveCAN;
        private System.Windows.Forms.Label InterfaceOKLabel;
        private System.Windows.Forms.Label NoInterfaceLabel;
        private System.Windows.Forms.Label InterfaceErrorLabel;
        private System.Windows.Forms.Label SendErrorLabel;
        private System.Windows.Forms.Label NoErrorsLabel;
        private System.Windows.Forms.Label RXWarningLabel;
        private System.Windows.Forms.Label TXWarningLabel;
        private System.Windows.Forms.Label RXPassiveLabel;
        private System.Windows.Forms.Label TXPassiveLabel;
        private System.Windows.Forms.Label BusOffLabel;
        private System.Windows.Forms.Label RX0OverflowLabel;
        private System.Windows.Forms.Label RX1OverflowLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label CANCount;
        private System.Windows.Forms.ListBox CANData;
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer CANErrorTimer;
    }
}
