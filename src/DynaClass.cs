/*
 * Builds board windows at run time from comma-separated definition files and keeps them in two
 * 256-slot arrays indexed by board address. CreateForm makes the diagnostic form for an address
 * and stores the configuration form paired with it. EnterDiagnosticMode then reads a .cfd or .cfc
 * file line by line and passes each line to ProcessCommand, which creates tabs, frames, labels,
 * indicators, text boxes, drop-downs and check boxes on one of the two forms. Controls tied to
 * data carry a tag object holding their parsed settings and are registered with the form under a
 * numeric key. Lines starting with a dot style whichever control the form recorded last, so they
 * must follow the line that created that control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace DalsaBex
{
    /// <summary>
    /// The class has no instances: all state lives in static fields, so the forms for every address
    /// share NumForms and the two arrays declared at the end of the class.
    /// </summary>
    static class DynaClass
    {
        /// <summary>
        /// These four values are divisors for the X, Y, width and height read from definition
        /// lines. At 1 they leave the file's pixel values unchanged. Changing one rescales most
        /// controls, but FRAME and the position of a six-field TAB are not divided, so those would
        /// not follow.
        /// </summary>
        private const int ControlWidthConvert = 1;
        private const int ControlHeightConvert = 1;
        private const int ControlXConvert = 1;
        private const int ControlYConvert = 1; 
        /// <summary>
        /// This is the fixed size of the PictureBox that a BIT line creates, whatever width and
        /// height the line gives. The line's own size goes to the caption label instead, which
        /// starts this many pixels to the right of the box.
        /// </summary>
        private const int ControlBitWidth = 30;
        private const int ControlBitHeight = 14;
        /// <summary>
        /// This is the step for cascading new forms: when a form has no stored position, the nth
        /// form created opens at (n*30, n*30).
        /// </summary>
        private const int ControlBitOffset = 30;

        /// <summary>
        /// FORM will not set a size smaller than these values. A smaller requested width or height
        /// is raised to the minimum, each dimension on its own.
        /// </summary>
        private const int NewFormWidth = 500;
        private const int NewFormHeight = 235;

        /// <summary>
        /// Counts CreateForm calls and is used only for cascade placement. DeleteForm does not
        /// lower it, so the offset keeps growing as forms are closed and created again.
        /// </summary>
        private static int NumForms = 0;

        /// <summary>
        /// Tag for text boxes added through AddDynTextBox. SendMessage compares Addr with the
        /// form's address to decide which boxes to colour, and AddDynTextBox sets Mode to 2.
        /// </summary>
        public class TextBoxProperties
        {
            public int Addr;
            public int Mode;
        }
        /// <summary>
        /// Tag that CreateForm puts on each board form. It records the address and a mode stored as
        /// the int value of FORMMODE, which is NONE when the form is created.
        /// </summary>
        public class TagFormProperties
        {
            public int Mode;
            public byte Addr;
        }
        /// <summary>
        /// Tag for the diagnostic-form controls made by BIT, BWLTEXT and BFTEXT. Each command fills
        /// a different subset of fields and the rest keep their defaults. BIT sets DiagID, SByte,
        /// BitMask and both colours. BWLTEXT sets BWL, SByte, the scale and offset, the hex flag
        /// and Format. BFTEXT sets SByte, SBit, NumBits and the same scaling fields. CT tells a
        /// reader which subset holds data.
        /// </summary>
        public class Tag_Properties
        {
            public ControlType CT;
            /// <summary>
            /// DiagID is also the key used to register the control with the form. All three
            /// commands read it through ConvertValue, so a hex value is allowed.
            /// </summary>
            public int DiagID;
            public int SByte;
            public int SBit;
            public int NumBits;
            /// <summary>
            /// BitMask is parsed as plain decimal with Convert.ToInt32. A hex mask such as 0x04
            /// therefore throws, and the whole BIT line is dropped.
            /// </summary>
            public int BitMask;
            /// <summary>
            /// Both colours come from ConvertColor and only BIT sets them; text controls leave them
            /// at Color.Empty.
            /// </summary>
            public Color ColorZero;
            public Color ColorOne;
            /// <summary>
            /// Holds the size and sign code from BWLTEXT field 7. BIT and BFTEXT leave it at BType.
            /// </summary>
            public Type_BWL BWL;
            /// <summary>
            /// ScaleM and OffsetB are the M and B of the mX+B scaling named in the zero-M warning.
            /// They are read with Convert.ToSingle, so the decimal separator follows the current
            /// culture.
            /// </summary>
            public float ScaleM;
            public float OffsetB;
            public bool DispHex;
            public string Format;
        }

        /// <summary>
        /// Tag for CTEXT boxes on the configuration form. MinValue and MaxValue come through
        /// ConvertValue, so they accept hex, and a bound that cannot be parsed becomes 0.
        /// EnablerName holds the name without its leading '!', and EnablerInvert records whether
        /// the '!' was there.
        /// </summary>
        public class Tag_CText_Properties
        {
            public DisplayType_CText DispType;
            /// <summary>
            /// MemLoc is also the key passed to AddDynamicControlToList for this box.
            /// </summary>
            public int MemLoc;
            public int SBit;
            public int NumBits;
            public long MinValue;
            public long MaxValue;
            public bool ReadOnly;
            public String EnablerName;
            public bool EnablerInvert;
        }

        /// <summary>
        /// Tag for STRTEXT boxes. NumBytes is kept within 1..255 by falling back to 1 for 0 or for
        /// anything over 255.
        /// </summary>
        public class Tag_StrText_Properties
        {
            public DisplayType_StrText DispType;
            public int MemLoc;
            public int NumBytes;
            public bool ReadOnly;
            public String EnablerName;
            public bool EnablerInvert;
        }
        /// <summary>
        /// Tag for DROPDOWN combo boxes. ListName ties the box to the entries that DROPLIST lines
        /// add under the same name. The parser does not set LastValue.
        /// </summary>
        public class Tag_DropDown_Properties
        {
            public int MemLoc;
            public int SBit;
            public int NumBits;
            public String ListName;
            public String EnablerName;
            public Boolean EnablerInvert;
            public String LastValue;
        }
        /// <summary>
        /// Tag for CHECKBOX lines. RefName stays empty unless the optional tenth field is present.
        /// </summary>
        public class Tag_CheckBox_Properties
        {
            public int MemLoc;
            public int SBit;
            public String RefName;
        }
        /// <summary>
        /// Only labels whose line has the optional seventh enabler field get this tag; plain labels
        /// have none.
        /// </summary>
        public class Tag_Label_Properties
        {
            public String EnablerName;
            public Boolean EnablerInvert;
        }

        /// <summary>
        /// Stored in Tag_Properties.CT: Bit marks BIT indicators, BitField marks BFTEXT boxes and
        /// Text marks BWLTEXT boxes.
        /// </summary>
        public enum ControlType
        {
            Bit = 0,
            BitField = 1,
            Text = 2
        }
        /// <summary>
        /// Display form for CTEXT, chosen by the letters B, D, S and H in field 9. Any other letter
        /// falls back to Binary, value 0. The chosen value also selects the context menu built by
        /// CreateContextMenu.
        /// </summary>
        public enum DisplayType_CText
        {
            Binary = 0,
            Decimal = 1,
            SignedDecimal = 2,
            Hex = 3
        }
        /// <summary>
        /// Display form for STRTEXT from field 8, A or H. Anything else falls back to Ascii, value
        /// 0.
        /// </summary>
        public enum DisplayType_StrText
        {
            Ascii = 0,
            Hex = 1
        }
        /// <summary>
        /// Numbering starts at 1, so a zero Mode in a tag matches no named member.
        /// </summary>
        public enum FORMMODE
        {
            NONE = 1,
            DEBUG = 2,
            DOWNLOAD = 3,
            CONFIG = 4
        }
        /// <summary>
        /// Codes from BWLTEXT field 7. B, W and L map to BType, WType and LType, and SB, SW and SL
        /// map to the signed kinds. A signed kind cannot be shown in hex.
        /// </summary>
        public enum Type_BWL
        {
            BType = 0,
            WType = 1,
            LType = 2,
            SBType = 3,
            SWType = 4,
            SLType = 5
        }

        /// <summary>
        /// Builds the diagnostic form for board address Addr, replacing any reference already in
        /// that slot, and always returns true. BType is used only for the caption, and Serial only
        /// for the form's Name and its serial text. The paired configuration form is taken from the
        /// new form, so both arrays hold an entry for Addr when this returns, which
        /// EnterDiagnosticMode relies on.
        /// </summary>
        public static bool CreateForm(int BType, byte Addr, long Serial, string IDString)
        {
            FormArray[Addr] = new FormTemplate(Addr, IDString);
            FormArray[Addr].MdiParent = Main.MainForm;
            FormArray[Addr].Tag = new TagFormProperties { Addr = Addr, Mode = (int)FORMMODE.NONE };
            FormArray[Addr].Text = "Board Type " + BType.ToString();
            FormArray[Addr].Name = "Board Type " + Serial.ToString();
            FormArray[Addr].LayoutMdi(MdiLayout.Cascade);
            // This runs before the test for the origin below. Only a form whose location is still
            // exactly (0,0) after this call gets the cascade position.
            RegistryHelper.LoadLocation(FormArray[Addr]);
            // The count goes up before it is used, so the first form lands at (30,30) and the
            // second at (60,60).
            NumForms++;
            if (FormArray[Addr].Location.X == 0)
            {
                if (FormArray[Addr].Location.Y == 0)
                {
                    FormArray[Addr].Location = new Point(NumForms * ControlBitOffset, NumForms * ControlBitOffset);
                }
            }
            // The address and serial number are shown as plain decimal text.
            FormArray[Addr].SetAddrText(Addr.ToString());
            FormArray[Addr].SetSerialNumText(Serial.ToString());
            FormArray[Addr].Visible = true;
            FormArray[Addr].Activate();
            // ProcessCommand and EnterDiagnosticMode reach the configuration form for this board
            // through this slot.
            ConfigFormArray[Addr] = FormArray[Addr].GetConfigFormPntr();
            // Address 254 gets a compact conflict layout: the message text is hidden, the error
            // label is shown, the group box and form shrink to fixed sizes, and " [Conflict]" is
            // added to the title.
            if (Addr == 254)
            {
                FormArray[Addr].MessageText.Visible = false;
                FormArray[Addr].ErrorNodeLabel.Visible = true;
                FormArray[Addr].groupBox1.Size = new Size(304, 107);
                FormArray[Addr].Size = new Size(343, 166);
                FormArray[Addr].Text = (FormArray[Addr].Text) + " [Conflict]";
            }
            return true;
        }
        /// <summary>
        /// Returns false when no form exists at Addr. Otherwise it calls FormReopening before
        /// Dispose, then clears the slot so IsFormActive reports false. The ConfigFormArray entry
        /// for the address is left as it is.
        /// </summary>
        public static bool DeleteForm(byte Addr)
        {
            if (FormArray[Addr] != null)
            {
                FormArray[Addr].FormReopening();
                FormArray[Addr].Dispose();
                FormArray[Addr] = null;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// A slot counts as active only by being non-null; DeleteForm is what clears it.
        /// </summary>
        public static bool IsFormActive(byte Addr)
        {
            if (FormArray[Addr] != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Adds a plain text box straight to the form's own Controls, not to any tab page, and tags
        /// it so SendMessage can find it. Returns false and does nothing when no form exists at
        /// tAddr.
        /// </summary>
        public static bool AddDynTextBox(byte tAddr, int x, int y, int width, int height, string Text)
        {
            if (FormArray[tAddr] != null)
            {
                TextBox newTextBox = new TextBox();
                newTextBox.Size = new Size(width, height);
                newTextBox.Location = new Point(x, y);
                newTextBox.Tag = new TextBoxProperties { Addr = tAddr, Mode = 2 };
                newTextBox.Text = Text;
                FormArray[tAddr].Controls.Add(newTextBox);
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Turns red every top-level text box on the form whose TextBoxProperties address equals
        /// Addr; Val is not read. Only the form's direct children are scanned, so boxes inside tab
        /// pages or frames are not reached. Boxes from AddDynTextBox are direct children.
        /// FormArray[Addr] must exist, or the loop throws.
        /// </summary>
        public static void SendMessage(byte Addr, byte Val)
        {
            foreach (Control TempControl in FormArray[Addr].Controls)
            {
                // The & operator evaluates both type tests. The Tag cast below is reached only
                // when Tag really is a TextBoxProperties.
                if (TempControl is TextBox & TempControl.Tag is TextBoxProperties)
                {
                    if (((TextBoxProperties)TempControl.Tag).Addr == Addr)
                    {
                        ((TextBox)TempControl).BackColor = Color.Red;
                    }
                }
            }
        }
        /// <summary>
        /// Loads the definition file for a board and builds its controls: a .cfc file fills the
        /// configuration form and a .cfd file fills the diagnostic form. When the file is missing
        /// it shows a message box and returns false. Otherwise it returns true even if some lines
        /// failed, because ProcessCommand reports those itself. Both FormArray[Addr] and
        /// ConfigFormArray[Addr] must be set, as CreateForm does.
        /// </summary>
        public static bool EnterDiagnosticMode(byte Addr, int BType, int PCode, bool ConfigForm)
        {
            char[] delimiters = new char[] { ',' };
            string loc = Generic.GetPublicFilePath(); 
            loc += "Configuration\\";
            // PCode is padded to four digits. For example, board type 12 with code 7 and
            // ConfigForm false gives Configuration\12-0007.cfd under the public path.
            loc += BType.ToString() + "-" + PCode.ToString("D4");
            if (ConfigForm){
                loc += ".cfc";
            }
            else{
                loc += ".cfd";
            }
            if (File.Exists(loc))
            {
                using (StreamReader sr = File.OpenText(loc))
                {
                    string strLine = "";
                    // Each line is trimmed first, so indentation is allowed and a comment
                    // apostrophe may follow spaces. Blank lines and lines starting with ' are
                    // skipped.
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        strLine = strLine.Trim();
                        if (strLine.Length > 0 && strLine.Substring(0, 1) != "'")
                        {
                            // Lines are split on commas with no quoting, so no field, label text
                            // or tooltip can contain a comma. The command name is field 0 and
                            // counts toward every parameter count ProcessCommand checks. Split
                            // never returns an empty list, so the Count test below always passes.
                            List<string> strList = new List<string>(strLine.Split(delimiters));
                            if (strList.Count > 0)
                            {
                                ProcessCommand(Addr, strList, strLine, ConfigForm);
                            }
                        }
                    }
                }
                // After the whole file has been read, the last tab control created on the chosen
                // form, if any, is switched to its first page.
                TabControl Tabs = ConfigForm ? ConfigFormArray[Addr].TabPointer : FormArray[Addr].TabPointer;
                if (Tabs != null) {
                    Tabs.SelectedIndex = 0;
                }
                // This is called on the configuration form whichever kind of file was read.
                ConfigFormArray[Addr].SetInitialVisibility();
            }
            else
            {
                // Only a missing file produces a message box; problems inside the file go to the
                // error form instead.
                MessageBox.Show("Could not find a matching configuration file\r\n " + loc + "\r\nPlease contact Northwind Fluidics for updates", "Error");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Interprets one split definition line against the form for Addr: FormArray when
        /// ConfigForm is false, ConfigFormArray when it is true. Problems are reported through
        /// Main.ErrorFormPntr and never thrown, so a bad line is skipped, possibly half built, and
        /// the caller moves to the next line. Control lines share a layout: field 1 is text, field
        /// 2 top (Y), field 3 left (X), field 4 width and field 5 height, followed by data fields.
        /// The point is built as (field 3, field 2).
        /// </summary>
        private static void ProcessCommand(byte Addr, List<string> StringList, string LineText, bool ConfigForm)
        {
            // Only the dot commands use this. They fetch the form's recorded last control into it
            // and style that control.
            Control LastControl = null;
            try
            {
                // Command names are trimmed and upper-cased, so "label" and " Label" both match.
                // Parameters are not upper-cased unless a case does it.
                switch (StringList.ElementAt(0).Trim().ToUpper())
                {
                    case "MESSAGE":
                        // MESSAGE takes exactly one parameter after the name. Text containing a
                        // comma adds fields and fails this test.
                        if (StringList.Count == 2)
                        {
                            string Temp = StringList.ElementAt(1);
                            //Replace <CR> markers with carriage returns
                            Temp = Temp.Replace("<CR>","\r\n");
                            if (!ConfigForm){
                                FormArray[Addr].SetMessageText(Temp);
                            }
                            else{
                                ConfigFormArray[Addr].SetMessageText(Temp);
                            }
                        }
                        else
                        {
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, MESSAGE requires 2 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                        }
                        break;
                    case "FORM":
                        // Each dimension is compared with its minimum on its own. For example,
                        // FORM,400,300 gives 500 by 300.
                        if (StringList.Count == 3)
                        {
                            int TempWidth, TempHeight;
                            if (Convert.ToInt32(StringList.ElementAt(1)) / ControlWidthConvert < (NewFormWidth))
                            {
                                TempWidth = NewFormWidth;
                            }
                            else
                            {
                                TempWidth = Convert.ToInt32(StringList.ElementAt(1)) / ControlWidthConvert;
                            }
                            if (Convert.ToInt32(StringList.ElementAt(2)) / ControlHeightConvert < (NewFormHeight))
                            {
                                TempHeight = NewFormHeight;
                            }
                            else
                            {
                                TempHeight = Convert.ToInt32(StringList.ElementAt(2)) / ControlHeightConvert;
                            }
                            if (!ConfigForm){
                                FormArray[Addr].Width = TempWidth;
                                FormArray[Addr].Height = TempHeight;
                            }
                            else{
                                ConfigFormArray[Addr].Width = TempWidth;
                                ConfigFormArray[Addr].Height = TempHeight;
                            }
                        }
                        else
                        {
                           Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, FORM requires 3 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                        }
                        break;
                    case "TAB":
                        // Six fields start a new tab control with its first page; two fields add a
                        // page to the current one. Later control lines always go onto the last
                        // page of TabPointer.
                        if (StringList.Count == 2 || StringList.Count == 6)
                        {
                            if (StringList.Count == 6)
                            {
                                // The new TabControl replaces TabPointer, so controls from this
                                // point land in it, while the earlier tab control stays on the
                                // form. The tab control itself is added to the form, not inside an
                                // earlier tab page.
                                TabControl TabControlTemp = new TabControl();
                                TabControlTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)), Convert.ToInt32(StringList.ElementAt(2)));
                                TabControlTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                TabControlTemp.Multiline = true; //19NOV18
                                TabControlTemp.SizeMode = TabSizeMode.FillToRight; //19NOV18
                                // Field 1 names the first page, and fields 2 and 3 are Y and X as
                                // for other controls.
                                TabControlTemp.TabPages.Add(StringList.ElementAt(1));
                                if (!ConfigForm){
                                    FormArray[Addr].Controls.Add(TabControlTemp);
                                    FormArray[Addr].TabPointer = TabControlTemp; //19NOV18
                                    FormArray[Addr].SetLastControl(TabControlTemp);
                                }
                                else{
                                    ConfigFormArray[Addr].Controls.Add(TabControlTemp);
                                    ConfigFormArray[Addr].TabPointer = TabControlTemp; //19NOV18
                                    ConfigFormArray[Addr].SetLastControl(TabControlTemp);
                                }
                            }
                            else
                            {
                                // A two-field TAB that comes before any six-field TAB has nothing
                                // to add to, so it is only reported.
                                if (!ConfigForm)
                                {
                                    if (FormArray[Addr].TabPointer != null) //19NOV18
                                    {
                                        FormArray[Addr].TabPointer.TabPages.Add(StringList.ElementAt(1));
                                    }
                                    else
                                    {
                                        Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, TAB with 2 parameters was called before TAB was created in config line " + LineText);
                                    }
                                }
                                else
                                {
                                    if (ConfigFormArray[Addr].TabPointer != null) //19NOV18
                                    {
                                        ConfigFormArray[Addr].TabPointer.TabPages.Add(StringList.ElementAt(1));
                                    }
                                    else
                                    {
                                        Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, TAB with 2 parameters was called before TAB was created in config line " + LineText);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, TAB requires 2 or 6 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                        }
                        break;
                    case "FRAME":
                        // The GroupBox is only a visual frame. Controls on later lines go to the
                        // current tab page or to the form, not into the frame, so their positions
                        // must place them over it. Position and size here are not divided by the
                        // convert constants.
                        if (StringList.Count == 6)
                        {
                            GroupBox FrameTemp = new GroupBox();
                            FrameTemp.Text = StringList.ElementAt(1);
                            FrameTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)), Convert.ToInt32(StringList.ElementAt(2)));
                            FrameTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)), Convert.ToInt32(StringList.ElementAt(5)));
                            if (!ConfigForm){
                                if (FormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    // TabCount-1 picks the most recently added page, so the page
                                    // order in the file decides where each control appears.
                                    FormArray[Addr].TabPointer.TabPages[FormArray[Addr].TabPointer.TabCount-1].Controls.Add(FrameTemp);
                                }
                                else
                                {
                                    FormArray[Addr].Controls.Add(FrameTemp);
                                }
                                FormArray[Addr].SetLastControl(FrameTemp);
                            }
                            else
                            {
                                if (ConfigFormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    ConfigFormArray[Addr].TabPointer.TabPages[ConfigFormArray[Addr].TabPointer.TabCount-1].Controls.Add(FrameTemp);
                                }
                                else
                                {
                                    ConfigFormArray[Addr].Controls.Add(FrameTemp);
                                }
                                ConfigFormArray[Addr].SetLastControl(FrameTemp);
                            }
                        }
                        else
                        {
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, FRAME requires 6 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                        }
                        break;
                    case "LABEL":
                        // Seven fields add an enabler name to the label.
                        if (StringList.Count == 6 || StringList.Count == 7)
                        {
                            Label LabelTemp = new Label();
                            LabelTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                            LabelTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                            LabelTemp.Text = StringList.ElementAt(1);
                            if (StringList.Count == 7)
                            {
                                string EnablerName = "";
                                bool EnablerInvert = false;
                                EnablerName = StringList.ElementAt(6).Trim();
                                // A leading '!' sets EnablerInvert and is stripped. "!Pump" gives
                                // the name "Pump" with invert true, a lone "!" gives an empty name
                                // with invert true, and an empty field gives neither. CTEXT,
                                // STRTEXT and DROPDOWN parse their enabler fields the same way.
                                if (EnablerName != "" && EnablerName.Substring(0, 1) == "!")
                                {
                                    EnablerInvert = true;
                                    EnablerName = EnablerName.Substring(1, EnablerName.Length - 1);
                                }
                                LabelTemp.Tag = new Tag_Label_Properties { EnablerName = EnablerName, EnablerInvert = EnablerInvert };
                                // Labels with an enabler are registered on the configuration form
                                // under key 0, whichever form is being built. The label itself is
                                // added to the form chosen by ConfigForm.
                                ConfigFormArray[Addr].AddDynamicControlToList(0, LabelTemp);
                            }
                            if (!ConfigForm){
                                if (FormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    FormArray[Addr].TabPointer.TabPages[FormArray[Addr].TabPointer.TabCount-1].Controls.Add(LabelTemp);
                                }
                                else
                                {
                                    FormArray[Addr].Controls.Add(LabelTemp);
                                }
                                FormArray[Addr].SetLastControl(LabelTemp);
                            }
                            else{
                                if (ConfigFormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    ConfigFormArray[Addr].TabPointer.TabPages[ConfigFormArray[Addr].TabPointer.TabCount-1].Controls.Add(LabelTemp);
                                }
                                else
                                {
                                    ConfigFormArray[Addr].Controls.Add(LabelTemp);
                                }
                                ConfigFormArray[Addr].SetLastControl(LabelTemp);
                            }
                        }
                        else
                        {
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, LABEL requires 6 or 7 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                        }
                        break;
                    case "BIT":
                        // BIT is only for diagnostic files; in a configuration file it is reported
                        // and nothing is built.
                        if (!ConfigForm){
                            // BIT needs 11 fields: text, Y, X, label width, label height, DiagID
                            // (hex allowed), byte index, bit mask (decimal only), the colour for 0
                            // and the colour for 1.
                            if (StringList.Count == 11)
                            {
                                PictureBox BitTemp = new PictureBox();
                                BitTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                // Size fields 4 and 5 are not used for the indicator; they size
                                // the caption label.
                                BitTemp.Size = new Size(ControlBitWidth, ControlBitHeight);
                                BitTemp.BorderStyle = BorderStyle.FixedSingle;
                                BitTemp.Tag = new Tag_Properties { 
                                    DiagID = (int)(ConvertValue(StringList.ElementAt(6))),
                                    CT = ControlType.Bit,
                                    SByte = Convert.ToInt32(StringList.ElementAt(7)),
                                    BitMask = Convert.ToInt32(StringList.ElementAt(8)),
                                    ColorZero = ConvertColor(StringList.ElementAt(9)),
                                    ColorOne = ConvertColor(StringList.ElementAt(10)) };
                                if (FormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    FormArray[Addr].TabPointer.TabPages[FormArray[Addr].TabPointer.TabCount-1].Controls.Add(BitTemp);
                                }
                                else
                                {
                                    FormArray[Addr].Controls.Add(BitTemp);
                                }
                                // The indicator is registered under its DiagID. A DiagID that
                                // cannot be parsed gives ConvertValue's -1, which is then used as
                                // the key.
                                FormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), BitTemp);

                                Label TempLabel = new Label();
                                // The caption starts ControlBitWidth (30) pixels to the right of
                                // the indicator; for X=100 the label is at 130.
                                TempLabel.Location = new Point((ControlBitWidth) + Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                TempLabel.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                TempLabel.Text = StringList.ElementAt(1);
                                if (FormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    FormArray[Addr].TabPointer.TabPages[FormArray[Addr].TabPointer.TabCount-1].Controls.Add(TempLabel);
                                }
                                else
                                {
                                    FormArray[Addr].Controls.Add(TempLabel);
                                }
                                // The caption, not the indicator, becomes the last control, so dot
                                // commands after a BIT line style the label.
                                FormArray[Addr].SetLastControl(TempLabel);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, BIT requires 11 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, BIT cannot be used in the configuration file in config line " + LineText);
                        }
                        break;
                    case "BWLTEXT":
                        if (!ConfigForm){
                            // BWLTEXT needs 13 fields: text, Y, X, width, height, DiagID, size
                            // code, start byte, M, B, 'H' for hex and a format string.
                            if (StringList.Count == 13)
                            {
                                TextBox TextBoxTemp = new TextBox();
                                TextBoxTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                TextBoxTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                TextBoxTemp.BorderStyle = BorderStyle.FixedSingle;
                                TextBoxTemp.AutoSize = false;                           //30Oct18
                                TextBoxTemp.Text = StringList.ElementAt(1);             //30Oct18

                                // The start byte is parsed as decimal only; the size code below
                                // caps it.
                                int SByteVal = Convert.ToInt32(StringList.ElementAt(8));
                                Type_BWL BWLVal = Type_BWL.BType;
                                // Hex display is chosen only when field 11 is H, in either case;
                                // anything else means decimal.
                                bool DispHexVal = (StringList.ElementAt(11).Trim().ToUpper().CompareTo("H") == 0);


                                // Each size code caps the start byte: 7 for B and SB, 6 for W and
                                // SW, and 4 for L and SL. A line with L and byte 6 is reported and
                                // stored with byte 4. Only values above the cap change, so
                                // negative values pass. Signed codes also turn hex display off,
                                // with a report. An unknown code is reported, leaves BWL at BType
                                // and the start byte unchanged, and the box is still built.
                                switch (StringList.ElementAt(7).Trim().ToUpper())
                                {
                                    case "B":
                                        BWLVal = Type_BWL.BType;
                                        if (SByteVal > 7) //30Oct18
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: your Byte# value in the BWLText command must be within the range of 0-7 (for Byte) in line" + LineText);
                                            SByteVal = 7;
                                        }
                                        break;
                                    case "W":
                                        BWLVal = Type_BWL.WType;
                                        if (SByteVal > 6) //30Oct18
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: your Byte# value in the BWLText command must be within the range of 0-6 (for Word) in line" + LineText);
                                            SByteVal = 6;
                                        }
                                        break;
                                    case "L":
                                        BWLVal = Type_BWL.LType;
                                        if (SByteVal > 4)
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: your Byte# value in the BWLText command must be within the range of 0-4 (for Long) in line" + LineText);
                                            SByteVal = 4;
                                        }
                                        break;
                                    case "SB":
                                        BWLVal = Type_BWL.SBType;
                                        if (SByteVal > 7)  //stop scaled number with SByte value over - 30OCT18
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: your Byte# value in the BWLText command must be within the range of 0-7 (for Byte) in line" + LineText);
                                            SByteVal = 7;
                                        }
                                        if (DispHexVal == true)
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: you can't have a signed value in Hex Display mode in line" + LineText);
                                            DispHexVal = false;
                                        }
                                        break;
                                    case "SW":
                                        BWLVal = Type_BWL.SWType;
                                        if (SByteVal > 6) //stop scaled number with SByte value over  - 30OCT18
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: your Byte# value in the BWLText command must be within the range of 0-6 (for Word) in line" + LineText);
                                            SByteVal = 6;
                                        }

                                        if (DispHexVal == true)
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: you can't have a signed value in Hex Display mode in line" + LineText);
                                            DispHexVal = false;
                                        }
                                        break;
                                    case "SL":
                                        BWLVal = Type_BWL.SLType;
                                        if (SByteVal > 4)  //stop scaled number with SByte value over  - 30OCT18
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: your Byte# value in the BWLText command must be within the range of 0-4 (for Long) in line" + LineText);
                                            SByteVal = 4;
                                        }
                                        if (DispHexVal == true)
                                        {
                                            Main.ErrorFormPntr.SetErrorMessage("Processing error: you can't have a signed value in Hex Display mode in line" + LineText);
                                            DispHexVal = false;
                                        }
                                        break;
                                    default:
                                        Main.ErrorFormPntr.SetErrorMessage("An Error occured within ProcessCommand, BWLText parameter 7 should be B/W/L/SB/SW/SL, you provided " + StringList.ElementAt(7));
                                        break;
                                }
                                TextBoxTemp.Tag = new Tag_Properties { 
                                    DiagID = (int)ConvertValue(StringList.ElementAt(6)),
                                    CT = ControlType.Text,
                                    BWL = BWLVal,
                                    SByte = SByteVal,
                                    ScaleM = Convert.ToSingle(StringList.ElementAt(9)),
                                    OffsetB = Convert.ToSingle(StringList.ElementAt(10)),
                                    DispHex = DispHexVal,
                                    Format = StringList.ElementAt(12)
                                };
                                // An M of zero only triggers a warning; the box keeps the zero.
                                if(((Tag_Properties)TextBoxTemp.Tag).ScaleM == 0)
                                {
                                    Main.ErrorFormPntr.SetErrorMessage("Processing warning: Are you sure you want to use the value of zero for M in mX+B in line " + LineText);
                                }

                                if (FormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    FormArray[Addr].TabPointer.TabPages[FormArray[Addr].TabPointer.TabCount-1].Controls.Add(TextBoxTemp);
                                }
                                else
                                {
                                    FormArray[Addr].Controls.Add(TextBoxTemp);
                                }
                                FormArray[Addr].SetLastControl(TextBoxTemp);
                                // The box is registered under the same DiagID that was stored in
                                // its tag.
                                FormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), TextBoxTemp);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, BWLText requires 13 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, BWLTEXT cannot be used in the configuration file in config line " + LineText);
                        }
                        break;
                    case "BFTEXT":
                        if (!ConfigForm){
                            // BFTEXT needs 14 fields: text, Y, X, width, height, DiagID, byte,
                            // start bit, bit count, M, B, 'H' for hex and a format string. Unlike
                            // BWLTEXT, the byte, bit and count are stored with no range checks.
                            if (StringList.Count == 14)
                            {
                                TextBox TextBoxTemp = new TextBox();
                                TextBoxTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                TextBoxTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                TextBoxTemp.BorderStyle = BorderStyle.FixedSingle;
                                TextBoxTemp.AutoSize = false;                           //30Oct18
                                TextBoxTemp.Text = StringList.ElementAt(1);             //30Oct18

                                TextBoxTemp.Tag = new Tag_Properties { 
                                    DiagID = (int)(ConvertValue(StringList.ElementAt(6))),
                                    CT = ControlType.BitField, 
                                    SByte = Convert.ToInt32(StringList.ElementAt(7)), 
                                    SBit = Convert.ToInt32(StringList.ElementAt(8)), 
                                    NumBits = Convert.ToInt32(StringList.ElementAt(9)), 
                                    ScaleM = Convert.ToSingle(StringList.ElementAt(10)), 
                                    OffsetB = Convert.ToSingle(StringList.ElementAt(11)),
                                    DispHex = (StringList.ElementAt(12).Trim().ToUpper().CompareTo("H") == 0),
                                    Format = StringList.ElementAt(13)
                                };
                                if(((Tag_Properties)TextBoxTemp.Tag).ScaleM == 0)
                                {
                                    Main.ErrorFormPntr.SetErrorMessage("Processing warning: Are you sure you want to use the value of zero for M in mX+B in line " + LineText);
                                }
                                if (FormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    FormArray[Addr].TabPointer.TabPages[FormArray[Addr].TabPointer.TabCount-1].Controls.Add(TextBoxTemp);
                                }
                                else
                                {
                                    FormArray[Addr].Controls.Add(TextBoxTemp);
                                }
                                FormArray[Addr].SetLastControl(TextBoxTemp);
                                FormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), TextBoxTemp);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, BFText requires 14 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, BFTEXT cannot be used in the configuration file in config line " + LineText);
                        }
                        break;
                    case "CTEXT":
                        // CTEXT, STRTEXT, DROPDOWN and CHECKBOX are only for configuration files
                        // and are reported when found in a diagnostic file.
                        if (ConfigForm){
                            // CTEXT takes 13 fields, or 14 with an enabler: text, Y, X, width,
                            // height, memory location (hex allowed), start bit, bit count, display
                            // letter, min, max, 'Y' for read-only and then the optional enabler.
                            if (StringList.Count == 13 || StringList.Count == 14)
                            {
                                TextBox TextBoxTemp = new TextBox();
                                TextBoxTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                TextBoxTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                TextBoxTemp.BorderStyle = BorderStyle.FixedSingle;
                                TextBoxTemp.AutoSize = false;                           //30Oct18
                                TextBoxTemp.Text = StringList.ElementAt(1);             //30Oct18
                                string EnablerName = "";
                                bool EnablerInvert = false;
                                if (StringList.Count == 14)
                                {
                                    EnablerName = StringList.ElementAt(13).Trim();
                                    if (EnablerName != "" && EnablerName.Substring(0, 1) == "!")
                                    {
                                        EnablerInvert = true;
                                        EnablerName = EnablerName.Substring(1, EnablerName.Length - 1);
                                    }
                                }
                                DisplayType_CText DispTypeVal = 0;
                                // Letters are matched in either case. An unknown letter is
                                // reported and Binary is used.
                                switch (StringList.ElementAt(9).Trim().ToUpper())
                                {
                                    case "B":
                                        DispTypeVal = DisplayType_CText.Binary;
                                        break;
                                    case "D":
                                        DispTypeVal = DisplayType_CText.Decimal;
                                        break;
                                    case "S":
                                        DispTypeVal = DisplayType_CText.SignedDecimal;
                                        break;
                                    case "H":
                                        DispTypeVal = DisplayType_CText.Hex;
                                        break;
                                    default:
                                        Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CText entry for DisplayType must be B/D/S/H, you provided " + StringList.ElementAt(9) + " in config line " + LineText + "\n\rSetting to Binary!");
                                        DispTypeVal = 0;
                                        break;
                                }
                                int NumBitsVal = Convert.ToInt32(StringList.ElementAt(8));
                                // A count of zero or over 32 bits is reported and replaced by 1. A
                                // negative count is not caught here.
                                if (NumBitsVal == 0 || NumBitsVal > 32)
                                {
                                    NumBitsVal = 1;
                                    Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CText entry for NumBits must be between 1 and 32, you provided " + StringList.ElementAt(8) + " in config line " + LineText);
                                }
                                bool TempReadOnly;
                                // Read-only needs an upper-case Y exactly, because the field is
                                // trimmed but not upper-cased, so 'y' leaves the box editable. A
                                // read-only box is disabled as well as flagged in the tag.
                                if (StringList.ElementAt(12).Trim() == "Y")
                                {
                                    TempReadOnly = true;
                                    TextBoxTemp.Enabled = false;
                                }
                                else
                                {
                                    TempReadOnly = false;
                                }
                                // ConvertValue returns -1 on failure, so a bound written as -1
                                // cannot be told apart from a bad value, and both become 0 with a
                                // warning. Hex works here: 0x10 gives 16.
                                long TempMinVal = ConvertValue(StringList.ElementAt(10));
                                long TempMaxVal = ConvertValue(StringList.ElementAt(11));
                                if (TempMinVal == -1)
                                {
                                    TempMinVal = 0;
                                    Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CText entry for MinValue (" + StringList.ElementAt(10) + ") created an error in config line " + LineText);
                                }
                                if (TempMaxVal == -1)
                                {
                                    TempMaxVal = 0;
                                    Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CText entry for MaxValue (" + StringList.ElementAt(11) + ") created an error in config line " + LineText);
                                }
                                TextBoxTemp.Tag = new Tag_CText_Properties {
                                    MemLoc = (int)(ConvertValue(StringList.ElementAt(6))),
                                    DispType = DispTypeVal,
                                    SBit = Convert.ToInt32(StringList.ElementAt(7)),
                                    NumBits = NumBitsVal,
                                    EnablerName = EnablerName,
                                    EnablerInvert = EnablerInvert,
                                    MinValue = TempMinVal,
                                    MaxValue = TempMaxVal,
                                    ReadOnly = TempReadOnly
                                };
                                // The context menu is built for the display type actually stored,
                                // so after a bad letter the menu is the Binary one.
                                TextBoxTemp.ContextMenuStrip = ConfigFormArray[Addr].CreateContextMenu(DispTypeVal);
                                if (ConfigFormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    ConfigFormArray[Addr].TabPointer.TabPages[ConfigFormArray[Addr].TabPointer.TabCount-1].Controls.Add(TextBoxTemp);
                                }
                                else
                                {
                                    ConfigFormArray[Addr].Controls.Add(TextBoxTemp);
                                }
                                ConfigFormArray[Addr].SetLastControl(TextBoxTemp);
                                // Like the other configuration controls, the box is registered
                                // under its memory location.
                                ConfigFormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), TextBoxTemp);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CText requires 13 or 14 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CTEXT cannot be used in the diagnostic file in config line " + LineText);
                        }
                        break;
                    case "STRTEXT":
                        if (ConfigForm){
                            // STRTEXT takes 10 fields, or 11 with an enabler: text, Y, X, width,
                            // height, memory location, byte count, A or H, 'Y' for read-only and
                            // then the enabler.
                            if (StringList.Count == 10 || StringList.Count == 11)
                            {
                                StrTextBox TextBoxTemp = new StrTextBox();
                                TextBoxTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                TextBoxTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                TextBoxTemp.BorderStyle = BorderStyle.FixedSingle;
                                TextBoxTemp.AutoSize = false;                           //30Oct18
                                TextBoxTemp.Text = StringList.ElementAt(1);             //30Oct18
                                string EnablerName = "";
                                bool EnablerInvert = false;
                                if (StringList.Count == 11)
                                {
                                    EnablerName = StringList.ElementAt(10).Trim();
                                    if (EnablerName != "" && EnablerName.Substring(0,1) == "!")
                                    {
                                        EnablerInvert = true;
                                        EnablerName = EnablerName.Substring(1, EnablerName.Length - 1);
                                    }
                                }
                                DisplayType_StrText DispTypeVal = 0;
                                switch (StringList.ElementAt(8).Trim().ToUpper())
                                {
                                    case "A":
                                        DispTypeVal = DisplayType_StrText.Ascii;
                                        break;
                                    case "H":
                                        DispTypeVal = DisplayType_StrText.Hex;
                                        break;
                                    default:
                                        Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, StrText entry for DisplayType must be A or H, you provided " + StringList.ElementAt(8) + " in config line " + LineText + "\n\rSetting to ASCII!");
                                        DispTypeVal = 0;
                                        break;
                                }
                                int NumBytesVal = Convert.ToInt32(StringList.ElementAt(7));
                                // A count of 0 or more than 255 bytes falls back to 1, with a
                                // report; for example, 300 is stored as 1.
                                if (NumBytesVal == 0 || NumBytesVal > 255)
                                {
                                    NumBytesVal = 1;
                                    Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, StrText entry for NumBytes must be between 1 and 255, you provided " + StringList.ElementAt(7) + " in config line " + LineText);
                                }
                                bool TempReadOnly;
                                // This uses the same case-sensitive Y test as CTEXT.
                                if (StringList.ElementAt(9).Trim() == "Y")
                                {
                                    TempReadOnly = true;
                                    TextBoxTemp.Enabled = false;
                                }
                                else
                                {
                                    TempReadOnly = false;
                                }
                                TextBoxTemp.Tag = new Tag_StrText_Properties {
                                    MemLoc = (int)(ConvertValue(StringList.ElementAt(6))),
                                    DispType = DispTypeVal,
                                    NumBytes = NumBytesVal,
                                    EnablerName = EnablerName,
                                    EnablerInvert = EnablerInvert,
                                    ReadOnly = TempReadOnly
                                };
                                if (ConfigFormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    ConfigFormArray[Addr].TabPointer.TabPages[ConfigFormArray[Addr].TabPointer.TabCount-1].Controls.Add(TextBoxTemp);
                                }
                                else
                                {
                                    ConfigFormArray[Addr].Controls.Add(TextBoxTemp);
                                }
                                ConfigFormArray[Addr].SetLastControl(TextBoxTemp);
                                ConfigFormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), TextBoxTemp);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, StrText requires 10 or 11 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, STRTEXT cannot be used in the diagnostic file in config line " + LineText);
                        }
                        break;
                    case "DROPDOWN":
                        if (ConfigForm){
                            // DROPDOWN takes 10 fields, or 11 with an enabler: text, Y, X, width,
                            // height, memory location, start bit, bit count, list name and then
                            // the enabler.
                            if (StringList.Count == 10 || StringList.Count == 11)
                            {
                                ComboBox ComboBoxTemp = new ComboBox();
                                ComboBoxTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                ComboBoxTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                ComboBoxTemp.Text = StringList.ElementAt(1);
                                int NumBitsVal = Convert.ToInt32(StringList.ElementAt(8));
                                if (NumBitsVal == 0 || NumBitsVal > 32)
                                {
                                    NumBitsVal = 1;
                                    Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, DropDown entry for NumBits must be between 1 and 32, you provided " + StringList.ElementAt(8) + " in config line " + LineText);
                                }
                                string EnablerName = "";
                                bool EnablerInvert = false;
                                if (StringList.Count == 11)
                                {
                                    EnablerName = StringList.ElementAt(10).Trim();
                                    if (EnablerName != "" && EnablerName.Substring(0, 1) == "!")
                                    {
                                        EnablerInvert = true;
                                        EnablerName = EnablerName.Substring(1, EnablerName.Length - 1);
                                    }
                                }
                                ComboBoxTemp.Tag = new Tag_DropDown_Properties {
                                    MemLoc = (int)(ConvertValue(StringList.ElementAt(6))),
                                    SBit = Convert.ToInt32(StringList.ElementAt(7)),
                                    NumBits = NumBitsVal,
                                    ListName = StringList.ElementAt(9).Trim(),
                                    EnablerName = EnablerName,
                                    EnablerInvert = EnablerInvert
                                };
                                // Links the box to the list named in field 9. The entries of that
                                // list are added by DROPLIST lines through the configuration form.
                                ConfigFormArray[Addr].AddEntryToDropDownList(ComboBoxTemp, StringList.ElementAt(9).Trim());
                                if (ConfigFormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    ConfigFormArray[Addr].TabPointer.TabPages[ConfigFormArray[Addr].TabPointer.TabCount-1].Controls.Add(ComboBoxTemp);
                                }
                                else
                                {
                                    ConfigFormArray[Addr].Controls.Add(ComboBoxTemp);
                                }
                                ConfigFormArray[Addr].SetLastControl(ComboBoxTemp);
                                ConfigFormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), ComboBoxTemp);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, DropDown requires at least 11 or 12 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, DropDown cannot be used in the diagnostic file in config line " + LineText);
                        }
                        break;
                    case "CHECKBOX":
                        if (ConfigForm){
                            // CHECKBOX takes 9 fields, or 10 with a reference name: text, Y, X,
                            // width, height, memory location, bit, 'Y' to disable and then the
                            // name. Unlike CTEXT, the tag has no read-only flag; the Y only
                            // disables the box.
                            if (StringList.Count == 9 || StringList.Count == 10)
                            {
                                CheckBox CheckBoxTemp = new CheckBox();
                                CheckBoxTemp.Location = new Point(Convert.ToInt32(StringList.ElementAt(3)) / ControlXConvert, Convert.ToInt32(StringList.ElementAt(2)) / ControlYConvert);
                                CheckBoxTemp.Size = new Size(Convert.ToInt32(StringList.ElementAt(4)) / ControlWidthConvert, Convert.ToInt32(StringList.ElementAt(5)) / ControlHeightConvert);
                                CheckBoxTemp.Text = StringList.ElementAt(1);
                                if (StringList.ElementAt(8).Trim() == "Y")
                                {
                                    CheckBoxTemp.Enabled = false;
                                }
                                string RefName = "";
                                if (StringList.Count == 10)
                                {
                                    RefName = StringList.ElementAt(9).Trim();
                                }
                                CheckBoxTemp.Tag = new Tag_CheckBox_Properties {
                                    MemLoc = (int)(ConvertValue(StringList.ElementAt(6))),
                                    SBit = Convert.ToInt32(StringList.ElementAt(7)),
                                    RefName = RefName
                                };
                                if (ConfigFormArray[Addr].TabPointer != null) //13DEC18
                                {
                                    ConfigFormArray[Addr].TabPointer.TabPages[ConfigFormArray[Addr].TabPointer.TabCount-1].Controls.Add(CheckBoxTemp);
                                }
                                else
                                {
                                    ConfigFormArray[Addr].Controls.Add(CheckBoxTemp);
                                }
                                ConfigFormArray[Addr].SetLastControl(CheckBoxTemp);
                                ConfigFormArray[Addr].AddDynamicControlToList((int)(ConvertValue(StringList.ElementAt(6))), CheckBoxTemp);
                            }
                            else
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CheckBox requires 9 or 10 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                            }
                        }
                        else{
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CheckBox cannot be used in the diagnostic file in config line " + LineText);
                        }
                        break;
                    // Adds one entry to a named drop-down list: list name, display text, value
                    // (hex allowed) and the flag that allows the entry to be chosen in more than
                    // one box of the list. There is no field-count check, so a short line throws
                    // and is reported by the catch below.
                    case "DROPLIST":
                        bool TempAllowDup = false;
                        // Y matches in either case here, unlike the read-only flags above. This
                        // line is processed for both kinds of file and always writes to the
                        // configuration form.
                        if (StringList.ElementAt(4).Trim().ToUpper() == "Y")
                        {
                            TempAllowDup = true;
                        }
                        // The value field goes through ConvertValue, so a bad value is passed on
                        // as -1.
                        ConfigFormArray[Addr].AddNewDropDownListEntry(StringList.ElementAt(1).Trim(), StringList.ElementAt(2), (int)(ConvertValue(StringList.ElementAt(3))), TempAllowDup);
                        break;
                    case "CMEM":
                        // CMEM takes three numbers, all read through ConvertValue: start, size and
                        // offset. Like DROPLIST, it is accepted from either kind of file and
                        // applied to the configuration form.
                        if (StringList.Count == 4)
                        {
                            int StartValue;
                            StartValue = (int)(ConvertValue(StringList.ElementAt(1)));
                            // A bad start becomes 0x800 and a bad size becomes 0xFF. A bad offset
                            // is reported but still passed on as -1.
                            if (StartValue == -1)
                            {
                                Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to parse the Memory Start location parameter in CMem so I will use the default of 0x800 in config line " + LineText);
                                StartValue = 0x800;
                            }
                            int Size;
                            Size = (int)(ConvertValue(StringList.ElementAt(2)));
                            if (Size == -1)
                            {
                                Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to parse the Memory Size parameter in CMem so I will use the default of 0xFF in config line " + LineText);
                                Size = 0xFF;
                            }
                            int Offset;
                            Offset = (int)(ConvertValue(StringList.ElementAt(3)));
                            if (Offset == -1)
                            {
                                Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to parse the Modification offset parameter in CMem so I cannot enable this feature " + LineText);
                            }
                            ConfigFormArray[Addr].SetMemoryParameters(StartValue, Size, Offset);
                        }
                        else
                        {
                            Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, CMem requires 4 parameters, you provided " + StringList.Count.ToString() + " in config line " + LineText);
                        }
                        break;
                    case ".ALIGNMENT":
                        // Centre is the starting value, so after an unknown letter is reported the
                        // control is still centred.
                        HorizontalAlignment Halign = HorizontalAlignment.Center; //30Oct18
                        ContentAlignment Lalign = ContentAlignment.MiddleCenter; //30Oct18
                        switch (StringList.ElementAt(1).Trim().ToUpper())
                        {
                            case "L":
                                Halign = HorizontalAlignment.Left;
                                Lalign = ContentAlignment.MiddleLeft;
                                break;
                            case "R":
                                Halign = HorizontalAlignment.Right;
                                Lalign = ContentAlignment.MiddleRight;
                                break;
                            case "M":
                                Halign = HorizontalAlignment.Center;
                                Lalign = ContentAlignment.MiddleCenter;
                                break;
                            default:
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, .Alignment had an unknown parameter in config line " + LineText);
                                break;
                        }
                        // Dot commands act on whatever the chosen form recorded through
                        // SetLastControl: the control from the latest six-field TAB, FRAME, LABEL,
                        // BIT caption or data-control line. Lines that build nothing, such as a
                        // two-field TAB, MESSAGE, FORM, DROPLIST and CMEM, leave it unchanged.
                        if (!ConfigForm){
                            LastControl = FormArray[Addr].GetLastControl();
                        }
                        else{
                            LastControl = ConfigFormArray[Addr].GetLastControl();
                        }
                        if (LastControl != null)
                        {
                            // Text boxes take a HorizontalAlignment, while labels and check boxes
                            // take a ContentAlignment on the middle row. Other control types, such
                            // as frames and combo boxes, are left unchanged with no report.
                            if (LastControl is TextBox)
                            {
                                ((TextBox)(LastControl)).TextAlign = Halign;
                            }
                            if (LastControl is Label)
                            {
                                ((Label)(LastControl)).TextAlign = Lalign;
                            }
                            if (LastControl is CheckBox)
                            {
                                ((CheckBox)(LastControl)).TextAlign = Lalign;
                            }
                        }
                        break;
                    case ".BACKCOLOR":
                        // The colour text is upper-cased here and again inside ConvertColor. An
                        // unknown code comes back purple.
                        Color TempBackColor = ConvertColor(StringList.ElementAt(1).Trim().ToUpper());
                        if (!ConfigForm){
                            LastControl = FormArray[Addr].GetLastControl();
                        }
                        else{
                            LastControl = ConfigFormArray[Addr].GetLastControl();
                        }
                        if (LastControl != null)
                        {
                            // GroupBox is not a Panel, so colour lines after a FRAME change
                            // nothing and give no report. A tab control is reported instead of
                            // being coloured.
                            if (LastControl is TextBox)
                            {
                                ((TextBox)(LastControl)).BackColor = TempBackColor;
                            }
                            if (LastControl is Label)
                            {
                                ((Label)(LastControl)).BackColor = TempBackColor;
                            }
                            if (LastControl is TabControl)
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, .BackColor can no longer be applied to a Tab in config line " + LineText);
                            }
                            if (LastControl is Panel)
                            {
                                ((Panel)(LastControl)).BackColor = TempBackColor;
                            }
                            if (LastControl is CheckBox)
                            {
                                ((CheckBox)(LastControl)).BackColor = TempBackColor;
                            }
                            if (LastControl is ComboBox)
                            {
                                ((ComboBox)(LastControl)).BackColor = TempBackColor;
                            }
                        }
                        break;
                    case ".FORECOLOR":
                        // Fore colour follows the same type checks as back colour, including the
                        // report for tab controls and no effect on frames.
                        Color TempForeColor = ConvertColor(StringList.ElementAt(1).Trim().ToUpper());
                        if (!ConfigForm){
                            LastControl = FormArray[Addr].GetLastControl();
                        }
                        else{
                            LastControl = ConfigFormArray[Addr].GetLastControl();
                        }
                        if (LastControl != null)
                        {
                            if (LastControl is TextBox)
                            {
                                ((TextBox)(LastControl)).ForeColor = TempForeColor;
                            }
                            if (LastControl is Label)
                            {
                                ((Label)(LastControl)).ForeColor = TempForeColor;
                            }
                            if (LastControl is TabControl)
                            {
                                Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, .ForeColor can no longer be applied to a Tab in config line " + LineText);
                            }
                            if (LastControl is Panel)
                            {
                                ((Panel)(LastControl)).ForeColor = TempForeColor;
                            }
                            if (LastControl is ComboBox)
                            {
                                ((ComboBox)(LastControl)).ForeColor = TempForeColor;
                            }
                            if (LastControl is CheckBox)
                            {
                                ((CheckBox)(LastControl)).ForeColor = TempForeColor;
                            }
                        }
                        break;
                    case ".TOOLTIPTEXT":
                        // A new ToolTip object is created for every tooltip line. It appears after
                        // 50 ms, stays for 5 s and shows even when the form is not active.
                        ToolTip TempTT = new ToolTip();
                        TempTT.AutoPopDelay = 5000;
                        TempTT.InitialDelay = 50;
                        TempTT.ReshowDelay = 50;
                        TempTT.ShowAlways = true;
                        TempTT.UseAnimation = true;
                        string TempString;
                        // Field 1 is used untrimmed, and any text after a further comma is
                        // dropped.
                        TempString = StringList.ElementAt(1);
                        if (!ConfigForm){
                            LastControl = FormArray[Addr].GetLastControl();
                        }
                        else{
                            LastControl = ConfigFormArray[Addr].GetLastControl();
                        }
                        if (LastControl != null)
                        {
                            if (LastControl is TextBox)
                            {
                                TempTT.SetToolTip(((TextBox)(LastControl)), TempString);
                            }
                            if (LastControl is Label)
                            {
                                TempTT.SetToolTip(((Label)(LastControl)), TempString);
                            }
                            if (LastControl is TabControl)
                            {
                                TempTT.SetToolTip(((TabControl)(LastControl)), TempString);
                            }
                            if (LastControl is Panel)
                            {
                                TempTT.SetToolTip(((Panel)(LastControl)), TempString);
                            }
                            if (LastControl is CheckBox)
                            {
                                TempTT.SetToolTip(((CheckBox)(LastControl)), TempString);
                            }
                            if (LastControl is ComboBox)
                            {
                                TempTT.SetToolTip(((ComboBox)(LastControl)), TempString);
                            }
                        }
                        break;
                    case ".AUTOSIZE":
                        // Only the exact text 1, after trimming, turns auto-size on; "Y" or "true"
                        // turn it off.
                        bool AutoSize = (StringList.ElementAt(1).Trim().ToUpper().CompareTo("1") == 0);
                        if (!ConfigForm){
                            LastControl = FormArray[Addr].GetLastControl();
                        }
                        else{
                            LastControl = ConfigFormArray[Addr].GetLastControl();
                        }
                        if (LastControl != null)
                        {
                            // Check boxes and combo boxes are not covered here, so the line has no
                            // effect on them.
                            if (LastControl is TextBox)
                            {
                                ((TextBox)(LastControl)).AutoSize = AutoSize;       //30Oct18
                            }
                            if (LastControl is Label)
                            {
                                ((Label)(LastControl)).AutoSize = AutoSize;         //30Oct18
                            }
                            if (LastControl is TabControl)
                            {
                                ((TabControl)(LastControl)).AutoSize = AutoSize;    //30Oct18
                            }
                            if (LastControl is Panel)
                            {
                                ((Panel)(LastControl)).AutoSize = AutoSize;         //30Oct18
                            }
                        }
                        break;
                    case ".TABSPERROW":
                        // This name is matched only to give a specific warning instead of the
                        // unknown-command one.
                        Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, .TabsPerRow is no longer supported in line = " + LineText);
                        break;
                    default:
                        Main.ErrorFormPntr.SetErrorMessage("A warning occured within ProcessCommand, an unrecognized command in line = " + LineText);
                        break;

                }
            }
            catch (Exception e)
            {
                // Exceptions from a missing field (ElementAt past the end), a non-numeric value in
                // Convert.ToInt32 or Convert.ToSingle, or a missing form all end up here. The line
                // stops at that point, and anything already added to the form stays.
                Main.ErrorFormPntr.SetErrorMessage("An unexplained error (" + e.ToString() + ") \n\r occurred while parsing the config line " + LineText);
            }
        } //end of ProcessCommand
        /// <summary>
        /// Parses a decimal or hex number and returns -1 for empty or unparsable text, so callers
        /// cannot tell a real -1 from a failure. Hex needs a lower-case 0x or an &amp;H/&amp;h
        /// prefix with at least one digit after it. For example, "&amp;H1F" becomes "0x1F" and
        /// gives 31, "0x10" gives 16, and "0X10" fails because the decimal parse rejects it.
        /// Strings of two characters or fewer are parsed only as decimal, so "-5" gives -5 and "0x"
        /// gives -1.
        /// </summary>
        public static long ConvertValue(string Val)
        {
            long ReturnValue = -1;
            Val = Val.Trim();
            if (Val.Length > 0)
            {
                if (Val.Length > 2)
                {
                    // The replacement works anywhere in the string, not only at the start. Only a
                    // leading 0x then selects base 16.
                    Val = Val.Replace("&H", "0x");
                    Val = Val.Replace("&h", "0x");
                    try
                    {
                        if (Val.Substring(0, 2) == "0x")
                        {
                            // Base-16 Convert.ToInt64 reads 16 hex digits as two's complement, so
                            // 0xFFFFFFFFFFFFFFFF also returns -1.
                            ReturnValue = Convert.ToInt64(Val.Substring(2, Val.Length - 2), 16);
                        }
                        else
                        {
                            // Decimal parsing accepts a sign. Overflow or any other failure lands
                            // in the catch and gives -1.
                            ReturnValue = Convert.ToInt64(Val, 10);
                        }
                    }
                    catch
                    {
                        ReturnValue = -1;
                    }
                }
                else
                {
                    try
                    {
                        ReturnValue = Convert.ToInt64(Val, 10);
                    }
                    catch
                    {
                        ReturnValue = -1;
                    }
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// Turns a colour code into a Color. Ten two-letter codes map to named colours, and text of
        /// any other length is read as a 32-bit ARGB number through ConvertValue, in decimal or
        /// hex. Purple marks failure. An unrecognised two-letter code such as "XX" returns purple
        /// with no warning, because the switch has no default, while a number that fails to parse
        /// returns purple with a warning.
        /// </summary>
        public static Color ConvertColor(string Col)
        {
            Color ReturnColor = Color.Purple;
                Col = Col.Trim().ToUpper();
                if (Col.Length == 2)
                {
                    // L and D pick the light and dark shades of green (G), yellow (Y), red (R) and
                    // grey (E), while BL and WH give black and white.
                    switch (Col)
                    {
                        case "LG":
                            ReturnColor = Color.Green;
                            break;
                        case "DG":
                            ReturnColor = Color.DarkGreen;
                            break;
                        case "LY":
                            ReturnColor = Color.Yellow;
                            break;
                        case "DY":
                            ReturnColor = Color.Gold;
                            break;
                        case "LR":
                            ReturnColor = Color.Red;
                            break;
                        case "DR":
                            ReturnColor = Color.DarkRed;
                            break;
                        case "LE":
                            ReturnColor = Color.LightGray;
                            break;
                        case "DE":
                            ReturnColor = Color.DarkGray;
                            break;
                        case "BL":
                            ReturnColor = Color.Black;
                            break;
                        case "WH":
                            ReturnColor = Color.White;
                            break;
                    }
                }
                else
                {
                    try
                    {
                        // The long is cast to int without a check, so the top byte of the value
                        // becomes alpha. For example "0xFFFF0000" gives 4294901760, which casts to
                        // -65536: opaque red. "0xFF0000" has an alpha of zero, so that colour is
                        // fully transparent. The upper-cased "0X" prefix is put back for
                        // ConvertValue, and a value it cannot parse goes to the purple below.
                        long Argb = ConvertValue(Col.Replace("0X", "0x"));
                        if (Argb == -1)
                        {
                            throw new FormatException();
                        }
                        ReturnColor = Color.FromArgb((int)Argb);
                    }
                    catch
                    {
                        ReturnColor = Color.Purple;
                        Main.ErrorFormPntr.SetErrorMessage("A warning occurred within ConvertColor because of unknown value = " + Col + " so it will be set to purple to highlight it");
                    }
                }
            return ReturnColor;
        }
        /// <summary>
        /// There is one slot per byte address, so any byte value is in range; a null slot means no
        /// form exists for that board. Every method above reads this array.
        /// </summary>
        public static FormTemplate[] FormArray = new FormTemplate[256];
        /// <summary>
        /// CreateForm fills each slot from the diagnostic form it creates, and DeleteForm leaves
        /// the slot set.
        /// </summary>
        public static Configuration[] ConfigFormArray = new Configuration[256];
    }
}
