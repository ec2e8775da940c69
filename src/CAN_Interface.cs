/*
 * Drives a CAN adapter through the static C4UFX calls and turns received frames into updates on
 * per-node forms. A periodic caller runs CANService, which every few calls runs CANCheckStatus and
 * then drains the receive queue through CheckForIncomingCANMessages into ProcessCANMessage. The
 * interface state is kept in the static CANInterfaceStatus and shown on the form reached through
 * Main.CANFormPntr by SetCANInterfaceError. A failed probe send can start CANInit, which calls
 * back into CANCheckStatus when a setup step fails. Received frames are sorted by their ID with
 * the low byte masked off, and that low byte is the sender address used to index
 * DynaClass.FormArray.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using CyUSB;
using System.IO;

namespace DalsaBex
{
    public class CAN_Interface
    {
        private const C4UFX.CANBaud CANBAUD = C4UFX.CANBaud.Kbps250;
        private const Int64 CANRECMESS0 = 0x0;
        private const Int64 CANRECMESS1 = 0x1fffff00;
        private const Int64 CANRECFILTER0 = 0x00000000;
        private const Int64 CANRECFILTER1 = 0x18effe00;
        private const Int64 CANRECFILTER2 = 0x18efff00;
        private const Int64 CANRECFILTER3 = 0x18efff00;
        private const Int64 CANRECFILTER4 = 0x18efff00;
        private const Int64 CANRECFILTER5 = 0x18efff00;
        /// <summary>
        /// The second byte of RECCANID equals MySrcAddr, so the RECCANID branch of
        /// ProcessCANMessage matches frames whose second ID byte is this program's own address.
        /// </summary>
        private const Int64 RECCANNAMEID = 0x18efff00;
        private const Int64 RECCANID = 0x18eff900;
        private const Int64 RECCANWHOSTHERE = 0x18eaff00;
        private const byte NodeID = 0xff;
        private const byte DiagID = 0xfd;
        private const byte PCodeResp = 0x05;
        public const byte ASCIICmdByte = 0xfe;
        public const byte MySrcAddr = 0xf9;

        private const byte NB = 1;
        private const byte CB2 = 2;
        private const byte IDB0 = 3;
        private const byte IDB1 = 4;
        private const byte IDB2 = 5;
        private const byte IDB3 = 6;
        private const byte DB0 = 7;
        private const byte DB1 = 8;
        private const byte DB2 = 9;
        private const byte DB3 = 10;
        private const byte DB4 = 11;
        private const byte DB5 = 12;
        private const byte DB6 = 13;
        private const byte DB7 = 14;

        /// <summary>
        /// CANStatusTicks is the tick counter used by CANService. It starts at 900 so the first
        /// service call runs a status check.
        /// </summary>
        public static int CANStatusTicks = 900;
        /// <summary>
        /// Set to true by SetCANInterfaceError on reaching OK; nothing shown here reads it back.
        /// </summary>
        private static bool WasOK = false;
        /// <summary>
        /// Guard held true only while CANCheckStatus is running CANInit, so that failures inside
        /// CANInit cannot start a nested re-initialisation.
        /// </summary>
        private static bool Reinitialising = false;
        public static CANSTAT CANInterfaceStatus = CAN_Interface.CANSTAT.UNKNOWN;
        /// <summary>
        /// Gate checked by CheckForIncomingCANMessages. While false, frames are still read from the
        /// adapter, so the queue keeps draining, but they are neither displayed nor processed.
        /// </summary>
        private static bool ProcessingCAN = true;
        /// <summary>
        /// When true, ProcessCANMessage also treats frames with ID prefix RECCANNAMEID as name
        /// messages; the 0x18eeff00 prefix is accepted either way.
        /// </summary>
        public static Boolean AcceptLegacyFormat = true;

    

        /// <summary>
        /// States for CANInterfaceStatus. OK, NOINT, ERROR and SENDERR select connection labels 0
        /// to 3 in SetCANInterfaceError. UNKNOWN selects no label.
        /// </summary>
        public enum CANSTAT
        {
            UNKNOWN,
            OK,
            NOINT,
            ERROR,
            SENDERR
        }

        public static void ProcessLiveCAN(bool Enable)
        {
            ProcessingCAN = Enable;
        }
        /// <summary>
        /// Has two modes. When the interface is not OK, or ForceErr is set, it sends an empty probe
        /// frame and maps the send result to a status. When the interface is OK, it reads one
        /// adapter register and shows its bits as status labels.
        /// </summary>
        public static void CANCheckStatus(bool ForceErr)
        {
            int Stat, BytesProcessed;
            C4UFX.CANMessage mess;
            if ((CANInterfaceStatus != CAN_Interface.CANSTAT.OK) || ForceErr)
            {
                // The probe is an extended frame with ID 0, DLC 0 and all data bytes zeroed. Only
                // the return code of the send matters.
                mess = new C4UFX.CANMessage();
                mess.ID = 0;
                mess.DLC = 0;
                for (int i = 0; i < 8; i++)
                {
                    mess.Data[i] = 0;
                }
                mess.EID = true;
                mess.RTR = false;
                mess.MO = 0;
                mess.SendOption = 0x07;
                Stat = C4UFX.SendCANMess(0,0,mess, out BytesProcessed);
                // Result codes: 1 gives OK, -4 gives NOINT, 0 gives a re-initialisation attempt
                // followed by SENDERR, and any other value gives ERROR.
                if (Stat == 1)
                {
                    SetCANInterfaceError(CAN_Interface.CANSTAT.OK);
                }
                else
                {
                    if (Stat == -4)
                    {
                        SetCANInterfaceError(CAN_Interface.CANSTAT.NOINT);
                    }
                    else if (Stat == 0)
                    {
                        // CANInit calls back into this method with ForceErr set when a step fails,
                        // so a check made from within that re-initialisation does not start another.
                        if (!Reinitialising)
                        {
                            Reinitialising = true;
                            CANInit();
                            Reinitialising = false;
                        }
                        // SENDERR is set even when CANInit succeeds. The status therefore stays
                        // not-OK, and the next status check sends another probe, which is what can
                        // bring it back to OK.
                        SetCANInterfaceError(CAN_Interface.CANSTAT.SENDERR);
                    }
                    else
                    {
                        SetCANInterfaceError(CAN_Interface.CANSTAT.ERROR);
                    }
                }
            }
            else //Ok so display all possible errors.
            {
                byte[] CANErrReg = new byte[10];
                // The same register that ResetErrorReg writes. Only byte 0 of the buffer is used,
                // and if the read does not return 1 every label is left as it was.
                Stat = C4UFX.ReadReg(0, 0, 0x2d, 1, ref CANErrReg);
                if (Stat == 1)
                {
                    // Label 0 shows only when the whole byte is zero. Labels 1 to 7 follow bits
                    // 0x02 to 0x80 in turn, and bit 0x01 has no label. For example, a value of
                    // 0x82 shows labels 1 and 7 and hides the rest.
                    if (CANErrReg[0] == 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(0,true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(0, false);
                    }
                    if ((CANErrReg[0] & 0x80) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(7, true);
                        // Only bits 0x80 and 0x40 switch the error timer on. Nothing in this
                        // method ever switches it off.
                        Main.CANFormPntr.SetCANErrorTimerState(true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(7, false);
                    }
                    if ((CANErrReg[0] & 0x40) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(6, true);
                        Main.CANFormPntr.SetCANErrorTimerState(true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(6, false);
                    }
                    if ((CANErrReg[0] & 0x20) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(5, true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(5, false);
                    }
                    if ((CANErrReg[0] & 0x10) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(4, true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(4, false);
                    }
                    if ((CANErrReg[0] & 0x08) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(3, true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(3, false);
                    }
                    if ((CANErrReg[0] & 0x04) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(2, true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(2, false);
                    }
                    if ((CANErrReg[0] & 0x02) > 0)
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(1, true);
                    }
                    else
                    {
                        Main.CANFormPntr.SetInterfaceStatusLabelVisible(1, false);
                    }
                }
            }
        }
        /// <summary>
        /// Stores the state and then makes exactly one of connection labels 0 to 3 visible. UNKNOWN
        /// matches no case, so it only stores the state and leaves the labels unchanged.
        /// </summary>
        public static void SetCANInterfaceError(CAN_Interface.CANSTAT State)
        {
            CANInterfaceStatus = State;
            switch (State)
            {
                case CAN_Interface.CANSTAT.OK:
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(0, true);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(1, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(2, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(3, false);
                    WasOK = true;

                    break;

                case CAN_Interface.CANSTAT.NOINT:
                    // Only the no-interface state stops timer1 on the form.
                    Main.CANFormPntr.disableTimer1();
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(0, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(1, true);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(2, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(3, false);
                    break;

                case CAN_Interface.CANSTAT.ERROR:
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(0, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(1, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(2, true);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(3, false);
                    break;

                case CAN_Interface.CANSTAT.SENDERR:
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(0, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(1, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(2, false);
                    Main.CANFormPntr.SetInterfaceConnectionLabelVisible(3, true);
                    break;
            }


        }
        /// <summary>
        /// Writes a single zero byte to the register that CANCheckStatus reads in the OK path,
        /// which clears every status bit it shows.
        /// </summary>
        public static void ResetErrorReg()
        {
            // Reset
            byte[] CANErrReg = new byte[4];
            CANErrReg[0] = 0;
            C4UFX.WriteReg(0, 0, 0x2d, 1, CANErrReg);
        }
        /// <summary>
        /// Runs the setup steps in a fixed order: enable, reset, clear, baud, clear again, two
        /// receive setups, then filters 0 to 5. It stops at the first step that does not return 1
        /// and returns true only if every step succeeds.
        /// </summary>
        public static bool CANInit()
        {
            int Stat;

            C4UFX.EnableTS(0, 0);

            // Setup CAN interface
            Stat = C4UFX.ResetInterface(0, 0);
            // A failed reset returns false without a status check. Every later failure first
            // forces CANCheckStatus(true) so the status labels show the outcome.
            if (Stat != 1)
            {
                return false;
            }
            Stat = C4UFX.ClearCANMess(0, 0);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.SetCANBaud(0, 0, CANBAUD);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.ClearCANMess(0, 0);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.RecCANMess(0, 0, CANRECMESS0, 13); //std CAN messages setup
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.RecCANMess(0, 0, CANRECMESS1, 28); //ext CAN messages, included auto diag setup messages.
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }

            Stat = C4UFX.SetFilters(0, 0, 0, CANRECFILTER0, true);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.SetFilters(0, 0, 1, CANRECFILTER1, true);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            // Filters 2 to 5 are all loaded with RECCANNAMEID.
            Stat = C4UFX.SetFilters(0, 0, 2, RECCANNAMEID, true);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.SetFilters(0, 0, 3, RECCANNAMEID, true);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }

            Stat = C4UFX.SetFilters(0, 0, 4, RECCANNAMEID, true);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            Stat = C4UFX.SetFilters(0, 0, 5, RECCANNAMEID, true);
            if (Stat != 1)
            {
                CANCheckStatus(true);
                return false;
            }
            return true;

        }
        /// <summary>
        /// Meant to be called once per tick of a timer whose Interval sets the status-check period.
        /// Each call may run a status check, and every call then drains incoming frames.
        /// </summary>
        public static void CANService()
        {
            // A count of zero, for example after outside code resets CANStatusTicks, is pushed
            // back to 900 so the check below runs on this call.
            if (CANStatusTicks == 0)
            {
                CANStatusTicks = 900;
            }
            // Integer division sets the period. With an Interval of 100, the limit is 300/100 = 3,
            // so after a reset to 1 the count reaches 4 on the third call and the check runs every
            // third call. With an Interval from 151 to 300 the limit is 1, so the check runs on
            // every call.
            if (++CANStatusTicks > (300 / Main.CANFormPntr.timer1.Interval))// display status of can channel every N seconds (not 100% accurate)
            {
                CANCheckStatus(false);
                CANStatusTicks = 1; //restart count
            }
            CheckForIncomingCANMessages();
        }
        /// <summary>
        /// Reads frames until GetCANMess returns something other than 1. A result of -1 also marks
        /// the interface as NOINT. The queue count is shown after every read, including the last,
        /// empty one.
        /// </summary>
        public static void CheckForIncomingCANMessages()
        {
            int CANRetVal = 1;
            C4UFX.CANMessage CANMess = new C4UFX.CANMessage();
            while (CANRetVal == 1)
            {
                CANRetVal = C4UFX.GetCANMess(0, 0, ref CANMess);
                if (CANRetVal == -1)
                {
                     SetCANInterfaceError(CAN_Interface.CANSTAT.NOINT);
                }
                else if (CANRetVal == 1)
                {
                    if (ProcessingCAN) 
                    {
                        Main.CANFormPntr.DisplayCANData(CANMess);
                        ProcessCANMessage(CANMess);
                    }
                }
                Main.CANFormPntr.DisplayCANCount(C4UFX.GetNumCANMess(0, 0));
            }

        }
        /// <summary>
        /// Takes the sender address from the low byte of the ID and compares the ID, with that byte
        /// masked off, against the known prefixes. For example, ID 0x18eff905 gives prefix
        /// 0x18eff900 (RECCANID) and sender address 5.
        /// </summary>
        public static void ProcessCANMessage(C4UFX.CANMessage CANMess)
        {
            Int64 tmpID = CANMess.ID & 0xffffff00;
            byte SrcAddr = (byte)(CANMess.ID & 0xff);
            byte DestAddr = (byte)((CANMess.ID & 0xff00) / 0x100);

            // A query frame is answered with this program's own name frame, and nothing more is
            // done with it.
            if (tmpID == RECCANWHOSTHERE)
            {
                SendNameFieldForMe();
                return;
            }
            else if ((AcceptLegacyFormat && tmpID == RECCANNAMEID) || tmpID == 0x18eeff00) //For NAME Field formatted messages i.e. node auto id stuff
            {
                // A name frame whose first data byte is NodeID (re)creates the node's form first,
                // so the check that follows can find the new form.
                if (CANMess.Data[0] == NodeID)
                    AddNodeToList(CANMess);
                if(DynaClass.FormArray[SrcAddr] != null)
                    DynaClass.FormArray[SrcAddr].ProcessDiagnosticMessage(CANMess);
            }
            else if (tmpID == RECCANID) //For diagnostic monitoring
            {
                if (CANMess.Data[0] == DiagID)
                {
                    if (DynaClass.FormArray[SrcAddr] != null)
                        DynaClass.FormArray[SrcAddr].ProcessDiagnosticMessage(CANMess);
                }
                else if (CANMess.Data[0] == NodeID)
                {
                    AddNodeToList(CANMess);
                    if (DynaClass.FormArray[SrcAddr] != null)
                        DynaClass.FormArray[SrcAddr].ProcessDiagnosticMessage(CANMess);
                }
                else if (CANMess.Data[0] == PCodeResp)
                {
                    double Pcode;

                    // Data bytes 1 to 4 are combined big-endian into one number. Padding it to
                    // width 8 then splits it into a 4-character board type and a 4-character code.
                    // For example, 12345678 from address 5 gives type "1234", code "5678" and form
                    // name "1234-5678[5]". A value such as 1234 gives a type of four spaces.
                    Pcode = CANMess.Data[1] << 24;
                    Pcode += CANMess.Data[2] << 16;
                    Pcode += CANMess.Data[3] << 8;
                    Pcode += CANMess.Data[4];
                    string PSTR = String.Format("{0,8}",Pcode.ToString(""));
                    // An answer from an address that has no form is ignored, as in the other
                    // branches.
                    if (DynaClass.FormArray[SrcAddr] == null)
                    {
                        return;
                    }
                    DynaClass.FormArray[SrcAddr].SetPCodeText(PSTR.Substring(PSTR.Length - 4, 4));
                    DynaClass.FormArray[SrcAddr].SetBTypeText(PSTR.Substring(0, 4));
                    string NewFormName = PSTR.Substring(0, 4) + "-" + PSTR.Substring(PSTR.Length - 4, 4) + "[" + SrcAddr.ToString() + "]";
                    DynaClass.FormArray[SrcAddr].SetNewFormName(NewFormName);
                    string Pic;
                    // The picture is looked up as Configuration\<type>-<code>.jpg under the public
                    // file path, with unavailable.jpg as the fallback. If neither file exists, the
                    // current images are kept. Backslashes are changed to the platform separator
                    // before the existence check.
                    Pic = Generic.GetPublicFilePath();
                    Pic += "Configuration\\";
                    string Unavail = Pic + "unavailable.jpg";
                    Pic = Pic + PSTR.Substring(0, 4) + "-" + PSTR.Substring(PSTR.Length - 4, 4);
                    Pic += ".jpg";
                    Pic = Pic.Replace('\\', Path.DirectorySeparatorChar);
                    Unavail = Unavail.Replace('\\', Path.DirectorySeparatorChar);
                    if (System.IO.File.Exists(Pic))
                    {
                        DynaClass.FormArray[SrcAddr].BoardPic.Image = Image.FromFile(Pic);
                        DynaClass.ConfigFormArray[SrcAddr].BoardPic.Image = Image.FromFile(Pic);
                    }
                    else
                    {
                        if (System.IO.File.Exists(Unavail))
                        {
                            DynaClass.FormArray[SrcAddr].BoardPic.Image = Image.FromFile(Unavail);
                            DynaClass.ConfigFormArray[SrcAddr].BoardPic.Image = Image.FromFile(Unavail);
                        }
                    }
                }
                else if (CANMess.Data[0] == ASCIICmdByte) //this is the command byte for the FW to distinguish the request as ASCII command.
                {
                    // The catch also covers a sender address with no form, because reading
                    // DL_Form_Pntr from a null entry throws NullReferenceException. Such packets
                    // are therefore dropped silently.
                    try
                    {
                        if (DynaClass.FormArray[SrcAddr].DL_Form_Pntr != null)
                        {
                            DynaClass.FormArray[SrcAddr].DL_Form_Pntr.StorePacket(CANMess);
                        }
                    }
                    catch (Exception) 
                    {
                        //Ignore anything
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a node's form from a name frame and then asks the node for its code. The code
        /// reply is handled in the PCodeResp branch of ProcessCANMessage.
        /// </summary>
        public static void AddNodeToList(C4UFX.CANMessage CANMess)
        {
            long uGUID;
            byte SrcAddr = (byte)(CANMess.ID & 0xff);

            // An existing form for the address is deleted first, so the form is built afresh from
            // the current frame. Address 0xfe always gets a form, whatever IsFormActive reports.
            if (DynaClass.FormArray[SrcAddr] != null)  
            {
                DynaClass.DeleteForm(SrcAddr); //remove the item in the list so form is cleaned up completely
            }
            if (DynaClass.IsFormActive(SrcAddr) == false ||SrcAddr == 0xfe)
            {
                // The name string is data bytes 1 to 7 as upper-case hex, two characters each, 14
                // in all.
                string StrName = "";
                for (int i = 1; i < 8; i++)
                {
                    StrName = StrName + (CANMess.Data[i].ToString("X2"));
                }
                // NameId is built from bits of bytes 2 to 4 plus 1024. For example, Data[2]=0x01,
                // Data[3]=0x10 and Data[4]=0x80 give 1 + 1024 + 64 + 2 = 1091.
                int NameId = (CANMess.Data[2] & 0x3) + 1024 + (CANMess.Data[3] << 2) + ((CANMess.Data[4] & 0xc0) >> 6);
                // The GUID takes the low 6 bits of byte 4 followed by bytes 5 to 7. For example,
                // Data[4]=0x80, Data[5]=0x12, Data[6]=0x34 and Data[7]=0x56 give 0x123456.
                uGUID = (CANMess.Data[4] & 0x3f) << 24;
                uGUID = uGUID + (CANMess.Data[5] << 16);
                uGUID = uGUID + (CANMess.Data[6] << 8);
                uGUID = uGUID + (CANMess.Data[7]);
                DynaClass.CreateForm(NameId, SrcAddr, uGUID, StrName);
            }
            // No code request is sent to address 0xfe.
            if (SrcAddr != 0xfe)
            {
                SendPCodeRequest(SrcAddr);
            }
        }
        public static void SendPCodeRequest(byte Addr)
        {
            C4UFX.CANMessage Mess = new C4UFX.CANMessage();
            int BytesProcessed = 0;

            Mess.MO = 0;
            Mess.SendOption = 0x07;
            // The ID puts the node address in the second byte and MySrcAddr in the low byte. For
            // example, address 0x05 gives 0x18ef05f9.
            Mess.ID = Addr;
            Mess.ID = Mess.ID << 8;
            Mess.ID = Mess.ID | 0x18ef0000;
            Mess.ID = Mess.ID | MySrcAddr;
            // The node's reply is recognised by the same first byte.
            Mess.Data[0] = PCodeResp;
            Mess.DLC = 1;
            Mess.EID = true;
            Mess.RTR = false;
            C4UFX.SendCANMess(0, 0, Mess, out BytesProcessed);
            // Every Send method here shows its own frame through DisplayCANData, whatever the send
            // result, and ignores that result and BytesProcessed.
            Main.CANFormPntr.DisplayCANData(Mess);
        }
        public static void SendWhosThere()
        {
            C4UFX.CANMessage Mess = new C4UFX.CANMessage();
            int BytesProcessed = 0;

            Mess.MO = 0;
            Mess.SendOption = 0x07;
            // RECCANWHOSTHERE with MySrcAddr in the low byte gives 0x18eafff9. Masked, this is the
            // same prefix that ProcessCANMessage answers with SendNameFieldForMe.
            Mess.ID = RECCANWHOSTHERE;
            Mess.ID = Mess.ID | MySrcAddr;
            Mess.Data[0] = 0x00;
            Mess.Data[1] = 0xEE;
            Mess.Data[2] = 0x00;
            Mess.DLC = 3;
            Mess.EID = true;
            Mess.RTR = false;
            C4UFX.SendCANMess(0, 0, Mess, out BytesProcessed);
            Main.CANFormPntr.DisplayCANData(Mess);
        }
        public static void SendNameFieldForMe()
        {
            C4UFX.CANMessage Mess = new C4UFX.CANMessage();
            int BytesProcessed = 0;

            Mess.MO = 0;
            Mess.SendOption = 0x07;
            // Gives ID 0x18eefff9. With the low byte masked, this is the name-frame prefix that
            // ProcessCANMessage accepts whatever AcceptLegacyFormat is set to.
            Mess.ID = 0x18eeff00;
            Mess.ID = Mess.ID | MySrcAddr;
            Mess.Data[0] = 0x00;
            Mess.Data[1] = 0x00;
            Mess.Data[2] = 0xc0;
            Mess.Data[3] = 40;
            Mess.Data[4] = 0x00;
            Mess.Data[5] = 0x81;
            Mess.Data[6] = 0x00;
            Mess.Data[7] = 0x00;
            Mess.DLC = 8;
            Mess.EID = true;
            Mess.RTR = false;
            C4UFX.SendCANMess(0, 0, Mess, out BytesProcessed);
            Main.CANFormPntr.DisplayCANData(Mess);
        }

        /// <summary>
        /// Builds the same address layout as SendPCodeRequest in one expression. For example,
        /// address 0x05 gives 0x18ef05f9. The frame starts with ASCIICmdByte, and its last byte is
        /// 49 when On is true and 48 when it is false.
        /// </summary>
        public static void SendDiagRequest(byte Addr, bool On)
        {
            C4UFX.CANMessage Mess = new C4UFX.CANMessage();
            int BytesProcessed = 0;

            Mess.MO = 0;
            Mess.SendOption = 0x07;
            Mess.ID = ((Addr * 0x100) | 0x18ef0000) | MySrcAddr;
            Mess.Data[0] = ASCIICmdByte;
            Mess.Data[1] = 36; //DIAGREQUEST
            Mess.Data[2] = 49;//DIAGREQUEST
            Mess.Data[3] = 88;//DIAGREQUEST
            Mess.Data[4] = On ? (byte)49 : (byte)48;
            Mess.DLC = 5;
            Mess.EID = true;
            Mess.RTR = false;
            C4UFX.SendCANMess(0, 0, Mess, out BytesProcessed);
            Main.CANFormPntr.DisplayCANData(Mess);
        }
    }
}
