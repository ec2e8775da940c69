using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CyUSB;

namespace DalsaBex
{
    public partial class DL_Form : Form
    {
        private byte Addr;
        private String ReceivedText = "";
        private List<String> Records = new List<String>();

        public DL_Form(byte tAddr)
        {
            InitializeComponent();
            Addr = tAddr;
            this.Text = "Firmware Download [" + Addr.ToString() + "]";
        }

        /// <summary>
        /// Keeps the characters of an ASCII packet from the board (data bytes 1 to DLC-1).
        /// </summary>
        public void StorePacket(C4UFX.CANMessage CANMess)
        {
            String Packet = "";
            for (int i = 1; i < CANMess.DLC; i++)
            {
                Packet += (char)CANMess.Data[i];
            }
            ReceivedText += Packet;
            LogText.AppendText(Packet);
        }

        /// <summary>
        /// Sends the text to the board as ASCII packets of at most 7 characters each.
        /// </summary>
        private void SendASCII(String Text)
        {
            int BytesProcessed;
            for (int p = 0; p < Text.Length; p += 7)
            {
                C4UFX.CANMessage Mess = new C4UFX.CANMessage();
                Mess.MO = 0;
                Mess.SendOption = 0x07;
                Mess.ID = ((Addr * 0x100) | 0x18ef0000) | CAN_Interface.MySrcAddr;
                Mess.Data[0] = CAN_Interface.ASCIICmdByte;
                String Part = Text.Substring(p, Math.Min(7, Text.Length - p));
                for (int i = 0; i < Part.Length; i++)
                {
                    Mess.Data[i + 1] = (byte)Part[i];
                }
                Mess.DLC = (byte)(Part.Length + 1);
                Mess.EID = true;
                Mess.RTR = false;
                C4UFX.SendCANMess(0, 0, Mess, out BytesProcessed);
                Main.CANFormPntr.DisplayCANData(Mess);
            }
        }

        /// <summary>
        /// Asks the board for its configuration ($1S) and collects the answer until a whole S7, S8
        /// or S9 line has come in, or Seconds pass with nothing new. Returns what came.
        /// </summary>
        public String RequestS19FromBoard(int Seconds)
        {
            ReceivedText = "";
            SendASCII("$1S");
            DateTime LastNews = DateTime.Now;
            int LastLength = 0;
            while (!Regex.IsMatch(ReceivedText, "(^|\n)S[789][^\r\n]*\r\n") && (DateTime.Now - LastNews).TotalSeconds < Seconds)
            {
                CAN_Interface.CheckForIncomingCANMessages();
                if (ReceivedText.Length != LastLength)
                {
                    LastLength = ReceivedText.Length;
                    LastNews = DateTime.Now;
                }
                Thread.Sleep(10);
            }
            return ReceivedText;
        }

        private void Step1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "Config Files (*.ABC)|*.ABC|S19 Files (*.S19)|*.S19|All Files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                FileNameText.Text = openFileDialog1.FileName;
            }
        }

        private void Step2_Click(object sender, EventArgs e)
        {
            LoadFile(FileNameText.Text);
        }

        /// <summary>
        /// Reads the S-records of the file, ready for Step 3.
        /// </summary>
        public void LoadFile(String FileName)
        {
            FileNameText.Text = FileName;
            Records = File.ReadAllLines(FileName).Select(L => L.Trim()).Where(L => L.StartsWith("S")).ToList();
            StatusLabel.Text = Records.Count.ToString() + " records loaded, ready for Step 3";
            Step3.Enabled = Records.Count > 0;
        }

        private void Step3_Click(object sender, EventArgs e)
        {
            foreach (String Record in Records)
            {
                SendASCII(Record + "\r\n");
            }
            StatusLabel.Text = Records.Count.ToString() + " records sent to the board";
        }

        /// <summary>
        /// The user only hides the window; its board window keeps using it.
        /// </summary>
        private void DL_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }
    }
}
