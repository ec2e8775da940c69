/*
 * Runs one board's window inside the main MDI form. It shows the board's address, serial number,
 * board type and part code, owns that board's configuration and download windows, and switches
 * diagnostic and configuration modes from its buttons. In diagnostic mode, controls built from a
 * layout are registered under a diagnostic id through AddDynamicControlToList. Each 0xFD frame
 * given to ProcessDiagnosticMessage then updates the controls under its id byte, decoding with
 * DiagValue and formatting with FormatDiagValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyUSB;
using static DalsaBex.DynaClass;

namespace DalsaBex
{
    public partial class FormTemplate : Form
    {
        private byte Addr;
        private Configuration ConfigFormPntr;
        public DL_Form DL_Form_Pntr;
        public TabControl TabPointer;
        public Control LastControlCreated;
        /// <summary>
        /// Pairs of diagnostic id and control rather than a dictionary, so one id can drive several
        /// controls and duplicates are kept; it is emptied when diagnostic mode ends.
        /// </summary>
        private List<KeyValuePair<int, Control>> MyListControls = new List<KeyValuePair<int, Control>>();

        public FormTemplate(byte tAddr, string tIDString)
        {
            InitializeComponent();
            Addr = tAddr;
            IDString.Text = tIDString;
            // Both child windows are parented to Main.MainForm, so a FormTemplate can only be
            // built after Main's constructor has set it.
            ConfigFormPntr = new Configuration(Addr, tIDString, this, tIDString);
            ConfigFormPntr.MdiParent = Main.MainForm;
            DL_Form_Pntr = new DL_Form(Addr);
            DL_Form_Pntr.MdiParent = Main.MainForm;
        }

        public Configuration GetConfigFormPntr()
        {
            return ConfigFormPntr;
        }

        public void SetAddrText(string T)
        {
            AddrText.Text = T;
        }

        public void SetSerialNumText(string T)
        {
            SerialNumText.Text = T;
        }

        public void SetBTypeText(string T)
        {
            BTypeText.Text = T;
        }

        public void SetPCodeText(string T)
        {
            PCodeText.Text = T;
        }

        public void SetNewFormName(string T)
        {
            this.Text = T;
        }

        public void SetMessageText(String T)
        {
            MessageText.Text = "";
            MessageText.Text = T;
        }

        public void SetLastControl(Control Tmp)
        {
            LastControlCreated = Tmp;
        }

        public Control GetLastControl()
        {
            return LastControlCreated;
        }

        public void AddDynamicControlToList(int DiagID, Control Cntrl)
        {
            MyListControls.Add(new KeyValuePair<int, Control>(DiagID, Cntrl));
        }

        /// <summary>
        /// The board announced itself again, and CreateForm makes new windows for it.
        /// </summary>
        public void FormReopening()
        {
            ConfigFormPntr.Dispose();
            DL_Form_Pntr.Dispose();
        }

        public void ConfigFormWantsDownloadFormOpened(string FileName)
        {
            DL_Form_Pntr.LoadFile(FileName);
            DL_Form_Pntr.Show();
            DL_Form_Pntr.BringToFront();
        }

        /// <summary>
        /// Updates every control registered under the frame's diagnostic id (byte 1).
        /// </summary>
        public void ProcessDiagnosticMessage(C4UFX.CANMessage CANMess)
        {
            // Only frames whose first byte is 0xFD carry diagnostic values; byte 1 picks which
            // registered controls they update.
            if (CANMess.Data[0] != 0xfd)
            {
                return;
            }
            foreach (KeyValuePair<int, Control> KV in MyListControls)
            {
                // Every registered control must carry a Tag_Properties in Tag, since the cast runs
                // before the id is compared.
                Tag_Properties Tag = (Tag_Properties)KV.Value.Tag;
                if (KV.Key != CANMess.Data[1])
                {
                    continue;
                }
                if (Tag.CT == ControlType.Bit)
                {
                    // A Bit control only changes colour: BitMask 128 on a data byte of 0x80 gives
                    // ColorOne, and on 0x7F gives ColorZero.
                    KV.Value.BackColor = (CANMess.Data[Tag.SByte] & Tag.BitMask) != 0 ? Tag.ColorOne : Tag.ColorZero;
                }
                else
                {
                    KV.Value.Text = FormatDiagValue(Tag, DiagValue(Tag, CANMess.Data));
                }
            }
        }

        /// <summary>
        /// Big-endian value of a Text control, or the bit field of a BitField control: NumBits bits
        /// from bit SBit of byte SByte on, then from bit 7 of the next byte, most significant first.
        /// </summary>
        internal static long DiagValue(Tag_Properties Tag, byte[] Data)
        {
            long Value = 0;
            if (Tag.CT == ControlType.BitField)
            {
                // Bits are taken downward and carry into the next byte. For example, SByte 4, SBit
                // 1 and NumBits 5 over 0x02, 0x40 take bits 1 and 0 of 0x02, then bits 7, 6 and 5
                // of 0x40, giving 10010 = 18.
                int Byte = Tag.SByte, Bit = Tag.SBit;
                for (int i = 0; i < Tag.NumBits; i++)
                {
                    Value = (Value << 1) | (long)((Data[Byte] >> Bit) & 1);
                    if (--Bit < 0)
                    {
                        Bit = 7;
                        Byte++;
                    }
                }
                return Value;
            }
            // Indexed by (int)BWL, so BWL must be 0 to 5: the first three widths read unsigned,
            // the last three are the signed types of the same widths, and SByte plus the width
            // must stay inside Data.
            int[] Sizes = { 1, 2, 4, 1, 2, 4 };
            int Size = Sizes[(int)Tag.BWL];
            for (int i = 0; i < Size; i++)
            {
                // Bytes are shifted in most significant first, and a long holds four unsigned
                // bytes without turning negative, so FF FF 00 00 gives 4294901760.
                Value = (Value << 8) | Data[Tag.SByte + i];
            }
            // Signed types keep only their width and sign-extend: 0xFF00 read as SWType becomes
            // -256.
            switch (Tag.BWL)
            {
                case Type_BWL.SBType:
                    return (sbyte)Value;
                case Type_BWL.SWType:
                    return (short)Value;
                case Type_BWL.SLType:
                    return (int)Value;
            }
            return Value;
        }

        /// <summary>
        /// Shows ScaleM * Value + OffsetB: the whole part in upper-case hex, or with Format.
        /// </summary>
        internal static string FormatDiagValue(Tag_Properties Tag, long Value)
        {
            // The float ScaleM and OffsetB are applied in double; raw -250 with ScaleM 0.5 and
            // OffsetB 3 gives -122, shown as -122.0 with Format 0.0.
            double Scaled = (double)Tag.ScaleM * Value + Tag.OffsetB;
            if (Tag.DispHex)
            {
                // The cast drops any fraction toward zero, and a negative result prints as 16 hex
                // digits of its two's complement, so -1 shows as FFFFFFFFFFFFFFFF.
                return ((long)Scaled).ToString("X");
            }
            return Scaled.ToString(Tag.Format);
        }

        private void StartDiag_Click(object sender, EventArgs e)
        {
            if (StartDiag.Text == "Enter Diagnostic Mode")
            {
                // Both text boxes must hold integers, or Convert.ToInt32 throws FormatException.
                // The request and the caption change happen only when EnterDiagnosticMode returns
                // true, so the caption doubles as the mode state.
                if (DynaClass.EnterDiagnosticMode(Addr, Convert.ToInt32(BTypeText.Text), Convert.ToInt32(PCodeText.Text), false))
                {
                    CAN_Interface.SendDiagRequest(Addr, true);
                    StartDiag.Text = "Exit Diagnostic Mode";
                }
            }
            else
            {
                CAN_Interface.SendDiagRequest(Addr, false);
                // Once the list is cleared, later frames update nothing; disposing the tab control
                // also disposes the controls it held.
                MyListControls.Clear();
                if (TabPointer != null)
                {
                    TabPointer.Dispose();
                    TabPointer = null;
                }
                StartDiag.Text = "Enter Diagnostic Mode";
            }
        }

        private void StartConf_Click(object sender, EventArgs e)
        {
            if (!ConfigFormPntr.Visible)
            {
                ConfigFormPntr.Show();
                ConfigFormPntr.RestoreLastPosition();
                // Unlike diagnostic mode, the result is not checked here: the caption changes
                // whatever EnterDiagnosticMode returns.
                DynaClass.EnterDiagnosticMode(Addr, Convert.ToInt32(BTypeText.Text), Convert.ToInt32(PCodeText.Text), true);
                StartConf.Text = "Exit Configuration Mode";
            }
            else
            {
                ConfigFormPntr.Close();
            }
        }

        private void StartDL_Click(object sender, EventArgs e)
        {
            DL_Form_Pntr.Show();
            DL_Form_Pntr.BringToFront();
        }

        private void FormTemplate_ResizeEnd(object sender, EventArgs e)
        {
            RegistryHelper.SaveLocation(this);
        }
    }
}
