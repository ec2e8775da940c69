/*
 * Keeps a byte image of a device configuration area and ties it to edit controls that other code
 * creates and registers. Bytes are read as S-records, either from a file or from the board through
 * the calling form, parsed into MemoryList, and pushed into each registered control by its MemLoc,
 * start bit and bit count; addresses no record supplied get placeholder bytes of 255. Edits in
 * numeric boxes, string boxes, check boxes and drop-downs go back into the image bit by bit
 * through SaveNewValueToMemoryList, whose start address must lie in the window set by MemStart and
 * MemSize. Saving is refused while any numeric box carries an error colour; otherwise a date may
 * be stamped at MemStart plus ModMarkOffset, and the S-records are rebuilt with new counts and
 * checksums, written to a file and offered for download. Controls and drop-down entries must be
 * registered before a load, because the load only fills controls already in MyListControls and
 * only matches entries already in ComboBoxList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using static DalsaBex.DynaClass;

namespace DalsaBex
{
    public partial class Configuration : Form
    {
        /// <summary>
        /// One entry of a named drop-down list; all entries that share a ListName make up the items
        /// of one combo box. Value is the number written to memory when Desc is chosen, and
        /// AllowDupl lets that entry be shown by several boxes of the same list at once.
        /// </summary>
        public class ComboList
        {
            public string ListName;
            public string Desc;
            public int Value;
            public bool AllowDupl;

            public ComboList(string tListName, string tDesc, int tValue, bool tAllowDupl)
            {
                ListName = tListName;
                Desc = tDesc;
                Value = tValue;
                AllowDupl = tAllowDupl;
            }
        }

        /// <summary>
        /// One byte of the configuration image, with the byte value held in an int. Lookups give -1
        /// for an address with no entry, and writes only update existing entries, so entries come
        /// only from parsing or from the placeholders that ConvertMemoryListToControls appends.
        /// </summary>
        public class ConfigMemory
        {
            public int Address;
            public int Data;

            public ConfigMemory(int tAddress, int tData)
            {
                Address = tAddress;
                Data = tData;
            }
        }
        /// <summary>
        /// S-record kinds, which differ in address width: 4, 6 or 8 hex digits for S1, S2 and S3,
        /// as used by ParseOneLineOfS19 and CreateS19File.
        /// </summary>
        private enum SRecType {S1,S2,S3}

        /// <summary>
        /// CText_Modified gives a numeric box ERRORCOLOR1 when its value is above MaxValue and
        /// ERRORCOLOR2 when it is below MinValue. button1_Click compares backgrounds against these
        /// exact colours to decide whether saving is blocked, so they must differ from any normal
        /// box background.
        /// </summary>
        private Color ERRORCOLOR1 = Color.Red;
        private Color ERRORCOLOR2 = Color.RoyalBlue;

        /// <summary>
        /// SaveNewValueToMemoryList rejects a start address outside MemStart to MemStart+MemSize-1,
        /// which is 0x800 to 0x8FE with these defaults. A ModMarkOffset of -1 turns off the date
        /// stamp in button1_Click.
        /// </summary>
        private int MemStart = 0x800, MemSize = 255, ModMarkOffset=-1;

        private byte CNode;
        /// <summary>
        /// Every dynamic control with its ID, kept sorted by ID. The loading, visibility, conflict
        /// and save checks all walk this list, so a control that is not added here is never filled
        /// from memory or checked before saving.
        /// </summary>
        private List<KeyValuePair<int,Control>>MyListControls = new List<KeyValuePair<int,Control>>();
        /// <summary>
        /// The configuration image in the order bytes were parsed, followed by any appended
        /// placeholders. The order matters: CreateS19File starts a new record whenever the next
        /// entry is not the next address, and button1_Click finds the date bytes by list position.
        /// </summary>
        private List<ConfigMemory> MemoryList = new List<ConfigMemory>();
        /// <summary>
        /// Entries of every drop-down list, added through AddNewDropDownListEntry and searched in
        /// full by list name and text. DeleteDynamicControls empties it.
        /// </summary>
        private List<ComboList> ComboBoxList = new List<ComboList>();
        public void SetMemoryParameters(int tMemStart,int tMemSize,int tModMarkOffset)
        {
            // The range check in SaveNewValueToMemoryList reads these values on every write, so
            // they take effect for the next edit and not only for the next load.
            MemStart = tMemStart;
            MemSize = tMemSize;
            ModMarkOffset = tModMarkOffset;
        }

        /// <summary>
        /// Container of the dynamic controls. DeleteDynamicControls disposes it, which also
        /// disposes the controls placed in it, and then sets it to null.
        /// </summary>
        public TabControl TabPointer;

        public void AddDynamicControlToList(int ID, Control Cntrl)
        {
            MyListControls.Add(new KeyValuePair<int, Control>(ID, Cntrl));
            // Sorting again after each add keeps the list in ID order for the passes that walk it.
            // List.Sort is not stable, so controls that share an ID do not keep their relative
            // order.
            MyListControls.Sort(CompareKV);

            // The exact-type tests keep a StrTextBox, which the code also handles as a TextBox,
            // from getting CText_Modified. Combo boxes and check boxes are matched with is, so
            // their subclasses are hooked too.
            if (Cntrl.GetType() == typeof(TextBox))
            {
                Cntrl.TextChanged += new System.EventHandler(CText_Modified);
            }
            if (Cntrl.GetType() == typeof(StrTextBox))
            {
                Cntrl.TextChanged += new System.EventHandler(StrText_Modified);
            }
            if (Cntrl is System.Windows.Forms.ComboBox)
            {
                ((System.Windows.Forms.ComboBox)Cntrl).SelectedIndexChanged+=new System.EventHandler(DropDown_IndexChange);
            }
            if (Cntrl is System.Windows.Forms.CheckBox)
            {
                ((System.Windows.Forms.CheckBox)Cntrl).CheckedChanged += new System.EventHandler(CheckBox_Changed);
            }
        }

        /// <summary>
        /// Holds whatever control a caller last passed to SetLastControl; inside this class only
        /// GetLastControl reads it.
        /// </summary>
        public Control LastControlCreated;

        public void SetLastControl(Control Tmp)
        {
            LastControlCreated = Tmp;
        }

        public Control GetLastControl()
        {
            return LastControlCreated;
        }

        /// <summary>
        /// Orders by ID alone, in ascending order; the controls themselves are not compared.
        /// </summary>
        private static int CompareKV(KeyValuePair<int, Control> a, KeyValuePair<int, Control> b)
        {
            return a.Key.CompareTo(b.Key);
        }

        public void DeleteDynamicControls()
        {
            // Disposing the tab control also disposes the controls inside it. The drop-down
            // entries are cleared even when there is no tab control, and MemoryList is left as it
            // is.
            if (TabPointer != null)
            {
                try
                {
                    MyListControls.Clear();
                    TabPointer.Dispose();
                    TabPointer = null;
                }
                catch
                {
                    Main.ErrorFormPntr.SetErrorMessage("Internal error occurred while deleting dynamic controls");
                }
            }
            ComboBoxList.Clear();
        }
        /// <summary>
        /// Form that opened this one. It is used to reset its StartConf button text, to request the
        /// board's S-records through DL_Form_Pntr, and to pass a saved file on for download.
        /// </summary>
        private FormTemplate CallingForm;

        public Configuration(byte Node, String DisplayText, FormTemplate tCallingForm,string IDString)
        {
            // The IDString parameter hides the text box field of the same name, so this.IDString
            // is needed to reach the box.
            CNode = Node;
            CallingForm = tCallingForm;
            InitializeComponent();
            this.Text = "Configuration Manager for " + DisplayText;
            this.Name = "Configuration Manager for " + DisplayText;
            this.IDString.Text = IDString;
        }

        private void Configuration_Load(object sender, EventArgs e)
        {
        }

        public void RestoreLastPosition()
        {
            // Reads back, through RegistryHelper, the position that Configuration_ResizeEnd
            // stores.
            RegistryHelper.LoadLocation(this);
        }

        public void SetMessageText(String T)
        {
            // Clearing first makes the next assignment a real change even when T equals the
            // current text, so for any non-empty T, TextChanged fires and timer1 starts and later
            // drops the selection.
            MessageText.Text = ""; 
            MessageText.Text = T;
        }

        private void Configuration_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is turned into hiding: the dynamic controls are disposed
            // and the calling form's button text is reset, but the form object stays alive and can
            // be shown again. Closes for other reasons go ahead normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                CallingForm.StartConf.Text = "Enter Configuration Mode";
                DeleteDynamicControls();
                e.Cancel = true;
                this.Visible = false;
            }
        }

        public void AddNewDropDownListEntry(String Name, String Desc, Int32 Val,bool AllowDup)
        {
            // Duplicate entries are kept. The combo box gets every copy, while the value and
            // duplicate lookups use the last matching one.
            ComboBoxList.Add(new ComboList(Name, Desc, Val,AllowDup));
        }

        public void AddEntryToDropDownList(System.Windows.Forms.ComboBox CBPntr,String Name)
        {
            // Adds the Desc of every entry with this list name in the order the entries were
            // registered, so the item order in the box follows registration order.
            ComboBoxList.ForEach(delegate(ComboList Tmp)
            {
                if (Tmp.ListName == Name)
                {
                    CBPntr.Items.Add(Tmp.Desc); 
                }
            });
            
        }

        public ContextMenuStrip CreateContextMenu(Object DefaultDisplay)
        {
            ContextMenuStrip ctxMenu = new ContextMenuStrip();
            ToolStripMenuItem mnuCopy = new ToolStripMenuItem("Copy");
            ToolStripMenuItem mnuPaste = new ToolStripMenuItem("Paste");

            ToolStripMenuItem mnuSpacer1 = new ToolStripMenuItem(" ");
            ToolStripMenuItem mnuBinary = new ToolStripMenuItem("Binary");
            ToolStripMenuItem mnuDec = new ToolStripMenuItem("Decimal");
            ToolStripMenuItem mnuSignedDec = new ToolStripMenuItem("Signed Decimal");
            ToolStripMenuItem mnuHex = new ToolStripMenuItem("Hex");
            ToolStripMenuItem mnuSpacer2 = new ToolStripMenuItem(" ");
            ToolStripMenuItem mnuReset = new ToolStripMenuItem("Restore original value");

            // The AddRange order fixes the item positions, and mnuChangeDisplay_Click maps those
            // positions back to display types, so inserting an item ahead of Hex changes that
            // mapping.
            ctxMenu.Items.AddRange(new ToolStripItem[] { mnuCopy, mnuPaste, mnuSpacer1, mnuBinary, mnuDec, mnuSignedDec, mnuHex, mnuSpacer2, mnuReset });

            mnuBinary.Click += new System.EventHandler(mnuChangeDisplay_Click);
            mnuDec.Click += new System.EventHandler(mnuChangeDisplay_Click);
            mnuSignedDec.Click += new System.EventHandler(mnuChangeDisplay_Click);
            mnuHex.Click += new System.EventHandler(mnuChangeDisplay_Click);
            mnuCopy.Click += new System.EventHandler(mnuCopy_Click);
            mnuPaste.Click += new System.EventHandler(mnuPaste_Click);

            mnuBinary.Name = "Binary";
            mnuDec.Name = "Decimal";
            mnuSignedDec.Name = "SignedDec";
            mnuHex.Name = "Hex";

            // Both spacers are disabled plain items that only separate the groups.
            mnuSpacer1.Enabled = false;
            mnuSpacer2.Enabled = false;

            // DefaultDisplay is unboxed as DisplayType_CText. The item for that type starts
            // checked, and no item is checked for any other value.
            DisplayType_CText DT = (DisplayType_CText)DefaultDisplay;
            switch (DT)
            {
                case DisplayType_CText.Binary:
                    mnuBinary.Checked = true;
                    break;
                case DisplayType_CText.Decimal:
                    mnuDec.Checked = true;
                    break;
                case DisplayType_CText.SignedDecimal:
                    mnuSignedDec.Checked = true;
                    break;
                case DisplayType_CText.Hex:
                    mnuHex.Checked = true;
                    break;
            }
            return ctxMenu;
        }

        /// <summary>
        /// Clipboard shared by the menus of all numeric boxes: the copied text and the display type
        /// it was written in, so that a paste can refuse text written in another base.
        /// </summary>
        String CopyHolder;
        DisplayType_CText CopyHolderType;

        private void mnuCopy_Click(object sender, EventArgs e)
        {
           ToolStripMenuItem mnuItem = sender as ToolStripMenuItem;
           if (mnuItem != null)
           {
               ContextMenuStrip ctxMenu = mnuItem.Owner as ContextMenuStrip;
               if (ctxMenu != null)
               {
                   // SourceControl is the box the menu was opened on. It must be a TextBox whose
                   // Tag is a Tag_CText_Properties, or the casts throw.
                   Control CC=ctxMenu.SourceControl;
                   CopyHolder = ((TextBox)CC).Text;
                   Tag_CText_Properties Tmp=(Tag_CText_Properties)((TextBox)CC).Tag;
                   CopyHolderType = Tmp.DispType;
               }
           }
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mnuItem = sender as ToolStripMenuItem;
            if (mnuItem != null)
            {
                ContextMenuStrip ctxMenu = mnuItem.Owner as ContextMenuStrip;
                if (ctxMenu != null)
                {
                    Control CC = ctxMenu.SourceControl;
                    Tag_CText_Properties Tmp = (Tag_CText_Properties)((TextBox)CC).Tag;
                    // The text is pasted as it is, so both boxes must use the same base. Setting
                    // Text raises TextChanged, so a registered box checks the value again against
                    // its own bit count and range.
                    if (CopyHolderType == Tmp.DispType)
                    {
                        ((TextBox)CC).Text = CopyHolder;
                    }
                    else
                    {
                        MessageBox.Show("Sorry, the display settings have to be of the \r\nsame type from the Copy to the Paste textboxes");
                    }
                }
            }
        }

        /// <summary>
        /// Reads the box's value in its current display type and shows it again in the clicked one.
        /// </summary>
        private void mnuChangeDisplay_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mnuItem = (ToolStripMenuItem)sender;
            ContextMenuStrip ctxMenu = (ContextMenuStrip)mnuItem.Owner;
            TextBox CC = (TextBox)ctxMenu.SourceControl;
            Tag_CText_Properties Tmp = (Tag_CText_Properties)CC.Tag;
            // The array is indexed by display type, so the enum order must be Binary, Decimal,
            // SignedDecimal, Hex.
            int[] Bases = { 2, 10, 10, 16 };
            Int64 Value;
            try
            {
                // The mask keeps only the low NumBits bits, which turns a negative signed value
                // into its raw pattern: with NumBits 8, "-5" parses to -5, the mask gives 251, and
                // Hex then shows FB. Text that does not parse leaves both the box and the checked
                // item unchanged.
                Value = Convert.ToInt64(CC.Text, Bases[(int)Tmp.DispType]) & ((1L << Tmp.NumBits) - 1);
            }
            catch
            {
                return;
            }
            // Binary, Decimal, Signed Decimal and Hex stand at menu places 3 to 6, in enum order.
            Tmp.DispType = (DisplayType_CText)(ctxMenu.Items.IndexOf(mnuItem) - 3);
            // The guard keeps CText_Modified from running on the rewritten text. The raw value has
            // not changed, so memory needs no new write.
            SkipCTextModified = true;
            DisplayToCTextInFormat(Value, Tmp.NumBits, Tmp.DispType, CC);
            SkipCTextModified = false;
            // Only the clicked item stays checked; Copy, Paste and the spacers are also set to
            // unchecked.
            foreach (ToolStripItem Item in ctxMenu.Items)
            {
                if (Item is ToolStripMenuItem)
                {
                    ((ToolStripMenuItem)Item).Checked = (Item == mnuItem);
                }
            }
        }

        public void DropDown_IndexChange(Object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.ComboBox)
            {
                // The chosen entry's Value is written into the box's bit field unless another box
                // of the same list already shows that text and the entry does not allow
                // duplicates. In that case the earlier text kept in LastValue is put back.
                int Index = ((System.Windows.Forms.ComboBox)sender).SelectedIndex;
                String ListName = ((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).ListName;
                String SelectedText = (String)((System.Windows.Forms.ComboBox)sender).SelectedItem;
                if (SearchForDropDownConflict((System.Windows.Forms.ComboBox)sender, ListName, Index,SelectedText))                
                {
                    System.Windows.Forms.MessageBox.Show("You can't choose duplicate items for this item");
                    // LastValue stays empty until a choice has been stored, so a first conflicting
                    // choice is reported but not reverted.
                    if (((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).LastValue != "")
                    {
                        ((System.Windows.Forms.ComboBox)sender).Text = ((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).LastValue;
                    }
                }
                else
                {
                    // -1 is the not-found result of GetDropDownValue, so an entry whose Value is
                    // -1 is never written, although LastValue still records its text.
                    int Value=GetDropDownValue(ListName,SelectedText);
                    if (Value != -1)
                    {
                        SaveNewValueToMemoryList(((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).MemLoc, Value, ((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).NumBits, ((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).SBit);
                    }
                    ((Tag_DropDown_Properties)((System.Windows.Forms.ComboBox)sender).Tag).LastValue = ((System.Windows.Forms.ComboBox)sender).Text;
                }
            }
        }

        public void CheckBox_Changed(Object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.CheckBox)
            {
                // A non-empty RefName means this check box controls other listed controls whose
                // EnablerName equals it. Each one is visible when Checked differs from its
                // EnablerInvert, so an inverted label hides while the box is checked. Every listed
                // TextBox, StrTextBox, Label and ComboBox must carry its matching tag class, or
                // the cast throws.
                String RefName=((Tag_CheckBox_Properties)((System.Windows.Forms.CheckBox)sender).Tag).RefName;
                if (RefName != "")
                {
                    bool Toggle = ((System.Windows.Forms.CheckBox)sender).Checked;
                    for (int i = 0; i < MyListControls.Count; i++)
                    {
                        if (MyListControls[i].Value.GetType() == typeof(TextBox))
                        {
                            if (((Tag_CText_Properties)MyListControls[i].Value.Tag).EnablerName == RefName)
                            {
                                if (!((Tag_CText_Properties)MyListControls[i].Value.Tag).EnablerInvert)
                                {
                                    if (Toggle)
                                    {
                                        MyListControls[i].Value.Visible = true;
                                    }
                                    else
                                    {
                                        MyListControls[i].Value.Visible = false;
                                    }
                                }
                                else if (Toggle)
                                {
                                    MyListControls[i].Value.Visible = false;
                                }
                                else
                                {
                                    MyListControls[i].Value.Visible = true;
                                }
                            }
                        }
                        if (MyListControls[i].Value.GetType() == typeof(StrTextBox))
                        {
                            if (((Tag_StrText_Properties)MyListControls[i].Value.Tag).EnablerName == RefName)
                            {
                                if (!((Tag_StrText_Properties)MyListControls[i].Value.Tag).EnablerInvert)
                                {
                                    if (Toggle)
                                    {
                                        MyListControls[i].Value.Visible = true;
                                    }
                                    else
                                    {
                                        MyListControls[i].Value.Visible = false;
                                    }
                                }
                                else if (Toggle)
                                {
                                    MyListControls[i].Value.Visible = false;
                                }
                                else
                                {
                                    MyListControls[i].Value.Visible = true;
                                }
                            }
                        }
                        if (MyListControls[i].Value is System.Windows.Forms.Label)
                        {
                            if (((Tag_Label_Properties)MyListControls[i].Value.Tag).EnablerName == RefName)
                            {
                                if (!((Tag_Label_Properties)MyListControls[i].Value.Tag).EnablerInvert)
                                {
                                    if (Toggle)
                                    {
                                        MyListControls[i].Value.Visible = true;
                                    }
                                    else
                                    {
                                        MyListControls[i].Value.Visible = false;
                                    }
                                }
                                else if (Toggle)
                                {
                                    MyListControls[i].Value.Visible = false;
                                }
                                else
                                {
                                    MyListControls[i].Value.Visible = true;
                                }
                            }
                        }
                        if (MyListControls[i].Value is System.Windows.Forms.ComboBox)
                        {
                            if (((Tag_DropDown_Properties)MyListControls[i].Value.Tag).EnablerName == RefName)
                            {
                                if (!((Tag_DropDown_Properties)MyListControls[i].Value.Tag).EnablerInvert)
                                {
                                    if (Toggle)
                                    {
                                        MyListControls[i].Value.Visible = true;
                                    }
                                    else
                                    {
                                        MyListControls[i].Value.Visible = false;
                                    }
                                }
                                else if (Toggle)
                                {
                                    MyListControls[i].Value.Visible = false;
                                }
                                else
                                {
                                    MyListControls[i].Value.Visible = true;
                                }
                            }
                        }
                    }
                }
                // After the visibility pass, the box's own bit is written as one bit at SBit of
                // MemLoc. A MemLoc of -1 means the box has no memory field.
                Int32 MemLoc = ((Tag_CheckBox_Properties)((System.Windows.Forms.CheckBox)sender).Tag).MemLoc;
                Int32 SBit = ((Tag_CheckBox_Properties)((System.Windows.Forms.CheckBox)sender).Tag).SBit;
                bool IsChecked = ((System.Windows.Forms.CheckBox)sender).Checked;
                if (MemLoc != -1)
                {
                    if (IsChecked)
                    {
                        SaveNewValueToMemoryList(MemLoc, 1, 1, SBit);
                    }
                    else
                    {
                        SaveNewValueToMemoryList(MemLoc, 0, 1, SBit);
                    }
                }
            }
        }

        public void SetInitialVisibility()
        {
            // Runs the check box handler for every listed control. Its type test skips anything
            // that is not a check box, and each check box applies its current state to the
            // controls it governs and writes its bit. Only controls already registered are
            // updated.
            for (int i = 0; i < MyListControls.Count; i++)
            {
               CheckBox_Changed(MyListControls[i].Value, null);
            }
        }

        private bool SearchForDropDownConflict(System.Windows.Forms.ComboBox Me, String ListName, Int32 NewIndex,String SelectedText)
        {
            bool Result = false;
            bool AllowDupl = false;
            // The duplicate flag comes from the last entry that matches both the list and the
            // text. With no match it stays false, so unknown text counts as not allowed twice.
            ComboBoxList.ForEach(delegate(ComboList Tmp)
            {
                if ((Tmp.ListName == ListName) && (Tmp.Desc == SelectedText))
                {
                    AllowDupl = Tmp.AllowDupl;
                }
            });

            if (!AllowDupl)
            {
                // A conflict is any other listed combo box that uses the same list and whose
                // SelectedItem equals the chosen text.
                for (int i = 0; i < MyListControls.Count; i++)
                {
                    if (MyListControls[i].Value is System.Windows.Forms.ComboBox)
                    {
                        if (MyListControls[i].Value != Me)
                        {
                            if (((Tag_DropDown_Properties)MyListControls[i].Value.Tag).ListName == ListName)
                            {
                                if ((String)((System.Windows.Forms.ComboBox)MyListControls[i].Value).SelectedItem == SelectedText)
                                {
                                    Result = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                Result = false;
            }
            return Result;
        }

        private Int32 GetDropDownValue(String ListName, String SelectedText)
        {
            // Returns the Value of the last entry that matches both the list name and the text, or
            // -1 when none matches.
            Int32 RetVal = -1;

            ComboBoxList.ForEach(delegate(ComboList Tmp)
            {
               if ((Tmp.ListName == ListName) && (Tmp.Desc == SelectedText)) {
                    RetVal = Tmp.Value;
                }
            });
            return RetVal;
        }

        /// <summary>
        /// Shared by all numeric boxes. It is true while code rather than the user sets their Text,
        /// and CText_Modified then returns at once.
        /// </summary>
        public Boolean SkipCTextModified = false;

        /// <summary>
        /// Validates and normalises the text of a numeric field in its display format, colours it
        /// when it falls outside MinValue or MaxValue, and writes it to memory only when it is in
        /// range. SkipCTextModified guards against re-entry, because setting Text inside this
        /// handler raises TextChanged again.
        /// </summary>
        public void CText_Modified(Object sender, EventArgs e)
        {
            String WrkingStr;
            int MemValue = 0;
            Int64 Result=0;

            if (!SkipCTextModified)
            {
                SkipCTextModified = true;
                if (sender is System.Windows.Forms.TextBox)
                {

                    WrkingStr = ((System.Windows.Forms.TextBox)sender).Text;
                    // An empty box is left alone, with no colour change and no write, so clearing
                    // a box keeps the last value stored.
                    if (WrkingStr != "")
                    {
                        int NumBits = ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).NumBits;
                        int SBit = ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).SBit;
                        MemValue = ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).MemLoc;
                        if (((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).DispType == DisplayType_CText.Binary)
                        {
                            // Each character other than 0 or 1 is replaced by 0 wherever it
                            // occurs, so "1a01" becomes "1001". Result is then parsed from the
                            // box's corrected text.
                            for (int i = 0; i < WrkingStr.Length; i++)
                            {
                                if (!WrkingStr.Substring(i, 1).Contains("1") && !WrkingStr.Substring(i, 1).Contains("0"))
                                {
                                    WrkingStr = WrkingStr.Replace(WrkingStr.Substring(i, 1), "0");
                                    ((System.Windows.Forms.TextBox)sender).Text = WrkingStr;
                                    System.Media.SystemSounds.Beep.Play();
                                }
                            }

                            // Text longer than NumBits is cut to its first NumBits characters:
                            // with NumBits 4, "101101" keeps "1011", which is 11.
                            if (WrkingStr.Length > NumBits)
                            {
                                System.Media.SystemSounds.Beep.Play();
                                ((System.Windows.Forms.TextBox)sender).Text = WrkingStr.Substring(0, NumBits);
                                MessageBox.Show("Your new value cannot exceed the number of bits (" + NumBits.ToString() + ") that this entry is configured for","Error");

                            }
                            Result = Convert.ToInt64(((System.Windows.Forms.TextBox)sender).Text, 2);
                        }
                        if (((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).DispType == DisplayType_CText.Decimal)
                        {
                            Int32 a;
                            // Non-digits become 0 in the same way. A value of 2^NumBits or more is
                            // replaced by MaxValue, so with NumBits 8, typing 300 shows MaxValue.
                            for (int i = 0; i < WrkingStr.Length; i++)
                            {
                                if (!Int32.TryParse(WrkingStr.Substring(i, 1),out a))
                                {
                                    WrkingStr = WrkingStr.Replace(WrkingStr.Substring(i, 1), "0");
                                    ((System.Windows.Forms.TextBox)sender).Text = WrkingStr;
                                    System.Media.SystemSounds.Beep.Play();
                                }
                            }
                            if (Convert.ToDouble(WrkingStr) >= Math.Pow(2, NumBits))
                            {
                                System.Media.SystemSounds.Beep.Play();
                                MessageBox.Show("Your new value cannot exceed the number of bits (" + NumBits.ToString() + ") that this entry is configured for", "Error");
                                ((System.Windows.Forms.TextBox)sender).Text = ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).MaxValue.ToString();
                            }
                            Result = Convert.ToInt64(((System.Windows.Forms.TextBox)sender).Text, 10);
                         }
                        if (((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).DispType == DisplayType_CText.SignedDecimal)
                        {
                            Int32 a;
                            // A lone "-" is left alone so a negative number can be typed. It
                            // does not parse below, so nothing is written to memory for it.
                            if (WrkingStr.Trim() != "-")
                            {
                                for (int i = 0; i < WrkingStr.Length; i++)
                                {
                                    // Only a '-' in the first place survives. Any other non-digit
                                    // is replaced at its own position only, unlike in the other
                                    // modes, so "1-2" becomes "102" and "-12" stays.
                                    if ((!Int32.TryParse(WrkingStr.Substring(i, 1),out a)) && (i!=0 || !WrkingStr.Substring(i,1).Contains("-")))
                                    {
                                        WrkingStr = WrkingStr.Remove(i, 1).Insert(i, "0");
                                        ((System.Windows.Forms.TextBox)sender).Text = WrkingStr;
                                        System.Media.SystemSounds.Beep.Play();
                                    }
                                }
                                // Limits follow two's complement for NumBits bits: with NumBits 8,
                                // 128 or more is replaced by MaxValue, values below -128 become
                                // -127, and -128 itself passes.
                                if (Convert.ToDouble(WrkingStr) >= Math.Pow(2, NumBits) / 2)
                                {
                                    System.Media.SystemSounds.Beep.Play();
                                    MessageBox.Show("Your new value cannot exceed the number of bits (" + NumBits.ToString() + ") that this entry is configured for taking into account the MSb for negative values", "Error");
                                    ((System.Windows.Forms.TextBox)sender).Text = ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).MaxValue.ToString();
                                }
                                else if (Math.Abs(Convert.ToDouble(WrkingStr)) > Math.Pow(2, NumBits) / 2)
                                {
                                    System.Media.SystemSounds.Beep.Play();
                                    MessageBox.Show("Your new value cannot exceed the number of bits (" + NumBits.ToString() + ") that this entry is configured for taking into account the MSb for negative values", "Error");
                                    ((System.Windows.Forms.TextBox)sender).Text = "-" + ((Math.Pow(2, NumBits) / 2 - 1).ToString());
                                }
                            }
                            // A negative Result is kept as it is. SaveNewValueToMemoryList writes
                            // its low NumBits bits, so -5 in an 8-bit field stores 251. Text that
                            // does not parse sets MemValue to -1, so nothing is written.
                            if (!Int64.TryParse(((System.Windows.Forms.TextBox)sender).Text, out Result))
                            {
                                MemValue = -1;
                            }
                        }
                        if (((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).DispType == DisplayType_CText.Hex)
                        {
                            ((System.Windows.Forms.TextBox)sender).Text = WrkingStr.ToUpper();
                            for (int i = 0; i < WrkingStr.Length; i++)
                            {
                                // The pattern tests one character at a time, so any non-hex
                                // character is replaced by 0 wherever it occurs. The box already
                                // holds the upper-case text before this check.
                                if (!System.Text.RegularExpressions.Regex.IsMatch(WrkingStr.Substring(i, 1), "\\A\\b[0-9a-fA-F]+\\b\\Z"))
                                {
                                    WrkingStr = WrkingStr.Replace(WrkingStr.Substring(i, 1), "0");
                                    ((System.Windows.Forms.TextBox)sender).Text = WrkingStr;
                                    System.Media.SystemSounds.Beep.Play();
                                }
                            }
                            try
                            {
                                // A value of 2^NumBits or more becomes the all-ones value, so 1FF
                                // with NumBits 8 becomes FF. Text that Convert.ToInt32 cannot
                                // read, such as more than eight digits, becomes 0.
                                if (Convert.ToInt32(WrkingStr, 16) >= Math.Pow(2, NumBits))
                                {
                                    System.Media.SystemSounds.Beep.Play();
                                    MessageBox.Show("Your new value cannot exceed the number of bits (" + NumBits.ToString() + ") that this entry is configured for", "Error");
                                    ((System.Windows.Forms.TextBox)sender).Text = Convert.ToString((Int32)(Math.Pow(2, NumBits) - 1), 16).ToUpper();
                                }
                            }
                            catch
                            {
                                ((System.Windows.Forms.TextBox)sender).Text = "0";
                            }
                            Result = Convert.ToInt64(((System.Windows.Forms.TextBox)sender).Text, 16);
                        }
                        // A value below MinValue colours the box ERRORCOLOR2 and one above
                        // MaxValue colours it ERRORCOLOR1, and neither is written to memory; that
                        // colour is what later blocks saving. The corrections in each mode only
                        // check the bit count, so Result can still be out of range here.
                        if (Result < ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).MinValue)
                        {
                            ((System.Windows.Forms.TextBox)sender).BackColor = ERRORCOLOR2;
                            MemValue = -1;
                        }
                        else 
                        {
                            ((System.Windows.Forms.TextBox)sender).BackColor = Color.White;
                            if (Result > ((Tag_CText_Properties)((System.Windows.Forms.TextBox)sender).Tag).MaxValue)
                            {
                                ((System.Windows.Forms.TextBox)sender).BackColor = ERRORCOLOR1;
                                MemValue = -1;
                            }
                            else
                            {
                                ((System.Windows.Forms.TextBox)sender).BackColor = Color.White;
                            }
                        }

                        if (MemValue != -1)
                        {
                            // Result is narrowed to int and written as NumBits bits, starting at
                            // bit SBit of address MemLoc and going down from there.
                            SaveNewValueToMemoryList(MemValue, (int)Result, NumBits, SBit);
                        }
                    }
                }
                SkipCTextModified = false;
            }
        }

        public Boolean SkipStrTextModified = false;

        /// <summary>
        /// Writes a fixed-length text field byte by byte starting at MemLoc. SkipStrTextModified
        /// prevents re-entry when the corrected text is put back into the box. The caret position
        /// is restored afterwards.
        /// </summary>
        public void StrText_Modified(Object sender, EventArgs e)
        {
            String WrkingStr;
            int MemValue = 0;
            int Start = 0;

            if (!SkipStrTextModified)
            {
                SkipStrTextModified = true;
                if (sender.GetType() == typeof(StrTextBox))
                {
                    WrkingStr = ((StrTextBox)sender).Text;
                    // The caret position is saved before the text is replaced below, and it is put
                    // back after each rewrite.
                    Start = ((StrTextBox)sender).SelectionStart;
                    if (WrkingStr != "")
                    {
                        // A StrTextBox is handled as a TextBox here. Its tag gives the byte count
                        // and the first address of the field.
                        int NumBytes = ((Tag_StrText_Properties)((System.Windows.Forms.TextBox)sender).Tag).NumBytes;
                        MemValue = ((Tag_StrText_Properties)((System.Windows.Forms.TextBox)sender).Tag).MemLoc;
                        if (((Tag_StrText_Properties)((StrTextBox)sender).Tag).DispType == DisplayType_StrText.Ascii)
                        {
                            // In ASCII mode the text is cut or space-padded to exactly NumBytes
                            // characters, so every byte in the field is written. A character
                            // that does not fit in a byte becomes '?'.
                            WrkingStr = System.Text.RegularExpressions.Regex.Replace(WrkingStr, "[^\\x00-\\xFF]", "?");
                            if (WrkingStr.Count() > NumBytes)
                            {
                                WrkingStr = WrkingStr.Substring(0, NumBytes);
                            }
                            if (WrkingStr.Count() < NumBytes)
                            {
                                WrkingStr=WrkingStr.PadRight(NumBytes);
                            }
                            foreach (char ch in WrkingStr)
                            {
                                // Each character is one byte at the next address, with all 8 bits
                                // written from bit 7. With NumBytes 4, "AB" becomes "AB" plus two
                                // spaces and fills four addresses.
                                SaveNewValueToMemoryList(MemValue++, Convert.ToByte(ch), 8, 7);
                            }
                            ((StrTextBox)sender).Text = WrkingStr;
                            ((StrTextBox)sender).SelectionStart = Start;
                            
                        }
                        if (((Tag_StrText_Properties)((StrTextBox)sender).Tag).DispType == DisplayType_StrText.Hex)
                        {
                            // Whitespace passes the check, but any other non-hex character becomes
                            // F wherever it occurs. The text is then padded with F or cut to
                            // exactly two digits per byte: with NumBytes 2, "a1z" becomes "A1F",
                            // then "A1FF", stored as A1 and FF.
                            WrkingStr = WrkingStr.Trim().ToUpper();
                            for (int i = 0; i < WrkingStr.Length; i++)
                            {
                                if (!System.Text.RegularExpressions.Regex.IsMatch(WrkingStr.Substring(i, 1), "[0-9a-fA-F\\s]"))
                                {
                                    WrkingStr = WrkingStr.Replace(WrkingStr.Substring(i, 1), "F");
                                    System.Media.SystemSounds.Beep.Play();
                                }
                            }
                            List<String> SList = new List<String>();
                            while (WrkingStr.Length < NumBytes * 2)
                            {
                                WrkingStr += "F";
                            }
                            if (WrkingStr.Length > NumBytes * 2)
                            {
                                WrkingStr = WrkingStr.Substring(0, NumBytes*2);
                            }
                            // Splits the text into two-digit pairs, one per byte; after the
                            // padding above there are exactly NumBytes pairs.
                            for (int i = 0; i < WrkingStr.Length; i+=2)
                            {
                                if (i + 2 <= WrkingStr.Length)
                                {
                                    SList.Add(WrkingStr.Substring(i, 2));
                                }
                                else
                                {
                                    if (i+1 <= WrkingStr.Length)
                                    {
                                        SList.Add(WrkingStr.Substring(i, 1));
                                    }
                                }
                            }
                            while (SList.Count() > NumBytes)
                            {
                                SList.RemoveAt(0);
                            }
                            while (SList.Count < NumBytes)
                            {
                                SList.Add("FF");
                            }
                            WrkingStr = "";
                            foreach(string Ch in SList)
                            {
                                // A pair that Convert.ToByte cannot read is reported and left out
                                // of the text. MemValue++ has already run while the arguments were
                                // evaluated, so that address is skipped and keeps its old value.
                                try
                                {
                                    SaveNewValueToMemoryList(MemValue++, Convert.ToByte(Ch, 16), 8, 7);
                                    WrkingStr += Ch;
                                }
                                catch
                                {
                                    Main.ErrorFormPntr.SetErrorMessage("Unknown 'Paste' characters have caused an error");
                                }
                            }
                            ((StrTextBox)sender).Text =  WrkingStr;
                            ((StrTextBox)sender).SelectionStart = Start;
                        }
                    }
                }
                SkipStrTextModified = false;
            }
        }

        private void Configuration_ResizeEnd(object sender, EventArgs e)
        {
            // Stores the window position through RegistryHelper each time a move or resize ends;
            // RestoreLastPosition reads it back.
            RegistryHelper.SaveLocation(this);
        }

        public void LoadS19FromFileName()
        {
            String FileName="";
            String MyFilter = "Config Files (*.ABC)|*.ABC|S19 Files (*.S19)|*.S19|All Files (*.*)|*.*";


            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = MyFilter;
            openFileDialog1.InitialDirectory = Generic.GetPublicFilePath() + "Firmware\\";
            openFileDialog1.AutoUpgradeEnabled = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                FileName = openFileDialog1.FileName;
                // The image is cleared only once a file has been chosen, so cancelling keeps the
                // current data. A chosen file that no longer exists leaves the image empty.
                MemoryList.Clear();
                if (File.Exists(FileName))
                {
                    using (StreamReader sr = File.OpenText(FileName))
                    {
                        String LineText = "";
                        while ((LineText = sr.ReadLine()) != null)
                        {
                            LineText = LineText.Trim();
                            // Lines are trimmed first. Each parsed S1 or S3 line adds its bytes,
                            // and the last such line sets the record type used when saving.
                            ParseOneLineOfS19(LineText);
                        }
                        // Controls are refreshed only after every line has been parsed, so
                        // placeholders of 255 go only to addresses that no line supplied.
                        ConvertMemoryListToControls();
                    }
                }
            }
        }

        public void SaveS19ToFileName(List<String> S19)
        {
            String FileName = "";
            String MyFilter = "Config Files (*.ABC)|*.ABC|S19 Files (*.S19)|*.S19|All Files (*.*)|*.*";

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = MyFilter;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                FileName = saveFileDialog1.FileName;
                // The file is overwritten, one line per entry as given; the lines already carry
                // the counts and checksums from CreateS19File.
                StreamWriter sw = new StreamWriter(FileName);
                for (int i = 0; i < S19.Count; i++)
                {
                    sw.WriteLine(S19[i]);
                }
                sw.Close();
                // On Yes, the saved path is passed to the calling form through
                // ConfigFormWantsDownloadFormOpened.
                if (MessageBox.Show("I have saved the file to disk.  Would you also like to download this file to the board?", "Message", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CallingForm.ConfigFormWantsDownloadFormOpened(saveFileDialog1.FileName);
                    MessageBox.Show("You can skip right to Step 3: in the Firmware downloader Form", "Message", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Set by each parsed data line and read by CreateS19File to choose the address width, the
        /// record length and the termination record. It is S1 before any line has been parsed.
        /// </summary>
        SRecType SRec;

        private void ParseOneLineOfS19(String LineText)
        {
            Int32 NumBytes;
            Int32 AddrOffset = 1;
            Int32 Addr = 0;
            Int32 Data;
            try
            {
                if (LineText.Length > 0)
                {
                    // Only lines that start with S1 or S3 are read, and any other line is ignored.
                    // The count byte covers the address, the data and the checksum.
                    if ((LineText.Substring(0, 2) == "S1") || LineText.Substring(0, 2) == "S3")
                    {
                        NumBytes = Convert.ToInt32(LineText.Substring(2, 2), 16);
                        switch (LineText.Substring(0, 2))
                        {
                            case "S1":
                                Addr = Convert.ToInt32(LineText.Substring(4, 4), 16);
                                AddrOffset = 1;
                                SRec = SRecType.S1;
                                break;
                            case "S2":
                                Addr = Convert.ToInt32(LineText.Substring(4, 6), 16);
                                AddrOffset = 3;
                                SRec = SRecType.S2;
                                break;
                            case "S3":
                                Addr = Convert.ToInt32(LineText.Substring(4, 8), 16);
                                AddrOffset = 5;
                                SRec = SRecType.S3;
                                break;
                        }
                        // Data starts right after the address, at character 8 for S1 and 12 for
                        // S3, and stops before the checksum. For an S1 line with count 05 and
                        // address 0800, the loop reads characters 8 and 10 into 0x800 and 0x801.
                        for (int i = 7 + AddrOffset; i < (NumBytes * 2) + 1; i += 2)
                        {
                            Data = Convert.ToInt32(LineText.Substring(i, 2), 16);
                            MemoryList.Add(new ConfigMemory(Addr++, Data));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure here, such as a line that is too short or a non-hex digit, is
                // reported, and bytes already added from that line stay in the image.
                Main.ErrorFormPntr.SetErrorMessage("Error, improperly formated S-Record in line " + LineText);
            }
        }

        private void ConvertMemoryListToControls()
        {
            Int64 LResult;
            Int32 MemLoc, SBit, NumBits;
            for (int i = 0; i < MyListControls.Count; i++)
            {
                if (MyListControls[i].Value.GetType() == typeof(TextBox))
                {
                    MemLoc = ((Tag_CText_Properties)MyListControls[i].Value.Tag).MemLoc;
                    // The tag's start bit number becomes a one-bit mask, so bit 3 gives 8, which
                    // is the form RetrieveValueFromList expects.
                    SBit = ((Int32)Math.Pow(2, ((Tag_CText_Properties)MyListControls[i].Value.Tag).SBit));
                    NumBits = ((Tag_CText_Properties)MyListControls[i].Value.Tag).NumBits;
                    LResult = RetrieveValueFromList(MemLoc, SBit, NumBits);
                    if (LResult != -1)
                    {
                        // SkipCTextModified stops CText_Modified from reacting to this programmatic
                        // text change and writing the value straight back.
                        SkipCTextModified = true;
                        DisplayToCTextInFormat(LResult, NumBits, ((Tag_CText_Properties)MyListControls[i].Value.Tag).DispType, (TextBox)MyListControls[i].Value);
                        SkipCTextModified = false;
                    }
                    else
                    {

                        // When a byte is missing, one placeholder of 255 is appended for each
                        // address the field spans, so later edits have entries to write into. The
                        // loop counts bytes from the start bit: NumBits 12 from bit 3 takes 4 bits
                        // from the first byte and 8 from the second, which adds two entries.
                        Int32 StBitOff = ((Tag_CText_Properties)MyListControls[i].Value.Tag).SBit;
                        int SBits = NumBits;
                        while (SBits > 0)
                        {
                            MemoryList.Add(new ConfigMemory(MemLoc++,255));
                            SBits = SBits - (StBitOff + 1);
                            if (SBits > 8)
                            {
                                StBitOff = 7;
                            }
                            else
                            {
                                StBitOff = SBits - 1;
                            }
                        }
                    }
                }
                if (MyListControls[i].Value.GetType() == typeof(StrTextBox))
                {
                    MemLoc = ((Tag_StrText_Properties)MyListControls[i].Value.Tag).MemLoc;
                    int NumBytes = ((Tag_StrText_Properties)MyListControls[i].Value.Tag).NumBytes;
                    List<Byte> BList = new List<byte>();
                    LResult = RetrieveBytesFromList(MemLoc, NumBytes, ref BList);
                    if (LResult != -1)
                    {
                        SkipStrTextModified = true;
                        DisplayToStrTextInFormat(NumBytes, BList, ((Tag_StrText_Properties)MyListControls[i].Value.Tag).DispType, (StrTextBox)MyListControls[i].Value);
                        SkipStrTextModified = false;
                    }
                    else
                    {
                        // Likewise for a text field: one placeholder of 255 for each address from
                        // MemLoc on.
                        for(int k=0;k<NumBytes;k++)
                        {
                            MemoryList.Add(new ConfigMemory(MemLoc++, 255));
                        }
                    }
                }
                if (MyListControls[i].Value is System.Windows.Forms.CheckBox)
                {
                    MemLoc = ((Tag_CheckBox_Properties)MyListControls[i].Value.Tag).MemLoc;
                    SBit = ((Int32)Math.Pow(2, ((Tag_CheckBox_Properties)MyListControls[i].Value.Tag).SBit));

                    // A check box reads one bit, and any non-zero value checks it. Setting Checked
                    // raises CheckedChanged when the state changes, so CheckBox_Changed then
                    // updates the controls it governs and writes the bit back.
                    LResult = RetrieveValueFromList(MemLoc, SBit, 1);
                    if (LResult != -1)
                    {
                        if (LResult == 0)
                        {
                            ((System.Windows.Forms.CheckBox)MyListControls[i].Value).Checked = false;
                        }
                        else
                        {
                            ((System.Windows.Forms.CheckBox)MyListControls[i].Value).Checked = true;
                        }
                    }
                    else if (MemLoc != -1)
                    {
                        // A check box without a memory field (MemLoc -1) gets no placeholder.
                        MemoryList.Add(new ConfigMemory(MemLoc,255));
                    }
                }
                if (MyListControls[i].Value is System.Windows.Forms.ComboBox)
                {
                    MemLoc = ((Tag_DropDown_Properties)MyListControls[i].Value.Tag).MemLoc;
                    SBit = ((Int32)Math.Pow(2, ((Tag_DropDown_Properties)MyListControls[i].Value.Tag).SBit));
                    NumBits = ((Tag_DropDown_Properties)MyListControls[i].Value.Tag).NumBits;
                    LResult = RetrieveValueFromList(MemLoc, SBit, NumBits);
                    if (LResult != -1)
                    {
                        String Name = ((Tag_DropDown_Properties)MyListControls[i].Value.Tag).ListName;
                        // The combo box shows the Desc of the last entry of its list whose Value
                        // equals the stored bits; with no match its text stays unchanged.
                        ComboBoxList.ForEach(delegate(ComboList Tmp)
                        {
                            if ((Tmp.ListName == Name) && (Tmp.Value == LResult))
                            {
                                ((System.Windows.Forms.ComboBox)MyListControls[i].Value).Text = Tmp.Desc;
                            }
                        });
                    }
                    else
                    {
                        MemoryList.Add(new ConfigMemory(MemLoc,255));
                    }
                }
               
            }

        }

        private Int64 RetrieveValueFromList(Int32 MemLoc, Int32 SBit, Int32 NumBits)
        {
            // Reads NumBits bits, most significant first, starting at the bit marked by the
            // one-bit mask SBit in byte MemLoc and moving on to bit 7 of the next byte after bit
            // 0. With mask 2 and NumBits 4, the result is bits 1 and 0 of MemLoc followed by bits
            // 7 and 6 of MemLoc+1. If any byte it needs is missing, the result is -1.
            Int32 MemByte;
            Int64 RetVal = 0;
            MemByte = GetOneByteFromMemoryList(MemLoc);
            for (int i = 0; i < NumBits; i++)
            {
                if (MemByte != -1)
                {
                    RetVal = RetVal << 1;
                    Int32 MB = MemByte & SBit;
                    if (SBit == 1)
                    {
                        SBit = 128;
                        MemByte = GetOneByteFromMemoryList(++MemLoc);
                    }
                    else
                    {
                        SBit = SBit >> 1;
                    }
                    if (MB > 0)
                    {
                        MB = 1;
                    }
                    else
                    {
                        MB = 0;
                    }
                    RetVal += MB;
                }
                else
                {
                    RetVal = -1;
                }
            }
            return RetVal;
        }
        private Int64 RetrieveBytesFromList(Int32 MemLoc, Int32 NumBytes, ref List<Byte>BList)
        {
            // Copies NumBytes consecutive bytes into BList and returns 0. It stops at the first
            // missing address and returns -1, leaving the bytes found so far in BList.
            Int32 MemByte;
            Int64 RetVal = 0;
            for (int i = 0; i < NumBytes; i++)
            {
                MemByte = GetOneByteFromMemoryList(MemLoc);
                if (MemByte == -1)
                {
                    RetVal = -1;
                    break;
                }
                BList.Add((byte)MemByte);
                MemLoc++;
            }
            return RetVal;
        }

        private int GetOneByteFromMemoryList(int Addr)
        {
           // Scans the whole image. If an address has more than one entry the last one wins, and
           // an address with no entry gives -1.
           int R = -1;
            MemoryList.ForEach(delegate(ConfigMemory Tmp)
            {
                if (Tmp.Address == Addr)
                {
                    R = Tmp.Data;
                }
            });
            return R;
        }

        private bool SaveNewValueToMemoryList(Int32 Addr, Int32 Data,Int32 NumBits=8,Int32 StartBit=7)
        {
            // Writes the low NumBits bits of Data, most significant first, into bit StartBit of
            // Addr and downward, then continues at bit 7 of the next address. Data 5 with NumBits
            // 3 and StartBit 4 sets bits 4, 3 and 2 to 1, 0 and 1. Only the first address is
            // range-checked. An address with no entry takes nothing, and the result is true if any
            // entry was updated.
            Boolean RetVal = false;
            if ((Addr < MemStart) || (Addr >= (MemStart + MemSize)))
            {
                Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to save a configuration value where the memory address (" + Addr.ToString("X") + ") is outside of the range specified in the configuration file");
            }
            else
            {
                int SB = 0x1 << StartBit;
                int M = 0x01 << (NumBits-1);
                while (NumBits>0)
                {
                    int Value = GetOneByteFromMemoryList(Addr);
                    if ((M & Data) > 0)
                    {
                        Value |= SB;
                    }
                    else
                    {
                        Value &= ~SB;
                    }
                    MemoryList.ForEach(delegate(ConfigMemory Tmp)
                    {
                        if (Tmp.Address == Addr)
                        {
                            RetVal = true;
                            Tmp.Data = Value;
                        }
                    });
                    if ((SB = SB >> 1)==0)
                    {
                        SB = 128;
                        Addr++;
                    }
                    M = M >> 1;
                    NumBits--;
                }
            }
            return RetVal;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            LoadS19FromFileName();
            // The save button is enabled only once the image holds data; nothing in this class
            // disables it again.
            if (MemoryList.Count > 0)
            {
                button1.Enabled = true;
            }
           
        }

        private void StartDiag_Click(object sender, EventArgs e)
        {
            char[] delim1 = new Char[] { '\r','\n' };
            StartDiag.Text = "Load Configuration directly from Board. Loading...";
            // The board's S-records come back as one string through the calling form's download
            // form, and an empty string means there was no answer.
            String TString=CallingForm.DL_Form_Pntr.RequestS19FromBoard(3);
            if (TString.Length > 0)
            {
                // Splitting on CR and LF with empty entries removed gives one record per element.
                // Unlike in the file load, the lines are not trimmed.
                List<string> WList = new List<string>(TString.Split(delim1, StringSplitOptions.RemoveEmptyEntries));

                // The image is cleared only when the board answered, so a failed request keeps the
                // previous data.
                MemoryList.Clear();
                foreach (String Line in WList)
                {
                    ParseOneLineOfS19(Line);
                }
                ConvertMemoryListToControls();
            }
            else
            {
                Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to retrieve the S19 file from the board, no response");
            }
            StartDiag.Text = "Load Configuration directly from Board";
            if (MemoryList.Count > 0)
            {
                button1.Enabled = true;
            }
        }
        private void CreateS19File()
        {
            List<String> S19 = new List<String>();
            String Oneline = "";
            String TString;
            // Each record holds up to LineLength data bytes: 16 for S1, and 32 for S2 and S3.
            Int32 DataCount = 1;
            Int32 LineLength = 16;
            if ((SRec == SRecType.S3) || (SRec == SRecType.S2))
            {
                LineLength = 32;
            }
            // Each line is first built with a placeholder count of 00, and the real count and
            // checksum are filled in once all lines exist. With an empty image only this header is
            // saved, exactly as written here.
            S19.Add("S0030000");
            if (MemoryList.Count > 0)
            {
                int LastAddr = -1;
                MemoryList.ForEach(delegate(ConfigMemory Tmp)
                {
                    // An entry joins the current record only if its address follows the previous
                    // one and the record is not full. Otherwise the record is closed and a new one
                    // starts, with its address padded to 4, 6 or 8 hex digits.
                    if ((Tmp.Address == LastAddr) && (DataCount < LineLength))
                    {
                        TString = Convert.ToString(Tmp.Data, 16).ToUpper();
                        if (TString.Length == 1)
                        {
                            TString = "0" + TString;
                        }
                        Oneline += TString;
                        DataCount++;
                        LastAddr++;
                    }
                    else
                    {
                        if (Oneline.Length > 0)
                        {
                            S19.Add(Oneline);
                        }
                        TString = Convert.ToString(Tmp.Address, 16).ToUpper();
                        switch (SRec)
                        {
                            case SRecType.S1:
                                Oneline = "S100";
                                while (TString.Length < 4)
                                {
                                    TString = "0" + TString;
                                }
                                break;
                            case SRecType.S2:
                                Oneline = "S200";
                                while (TString.Length < 6)
                                {
                                    TString = "0" + TString;
                                }
                                break;
                            case SRecType.S3:
                                Oneline = "S300";
                                while (TString.Length < 8)
                                {
                                    TString = "0" + TString;
                                }
                                break;
                        }

                        Oneline += TString;
                        TString = Convert.ToString(Tmp.Data, 16).ToUpper();
                        if ((TString.Length == 1) || (TString.Length == 3))
                        {
                            TString = "0" + TString;
                        }
                        Oneline += TString;
                        DataCount = 1;
                        LastAddr = Tmp.Address + 1;
                    }
                });
                if (Oneline.Length > 0)
                {
                    S19.Add(Oneline);
                }
                // A fixed termination record for the record type is appended, and the loop below
                // recomputes its count and checksum like those of any other line.
                switch (SRec)
                {
                    case SRecType.S1:
                        S19.Add("S900FFFF");
                        break;
                    case SRecType.S2:
                        S19.Add("S80000FFFF");
                        break;
                    case SRecType.S3:
                        S19.Add("S7050000216E");
                        break;
                }
                try {
                    for (int i = 0; i < S19.Count; i++)
                    {
                        // (length - 2) / 2 counts the placeholder count byte, the address and the
                        // data. The placeholder's slot stands for the checksum still to come, so
                        // the total equals address plus data plus checksum: "S1000800AABB" has 12
                        // characters, which gives 05.
                        String L = Convert.ToString((S19[i].Length - 2) / 2, 16).ToUpper();
                        if (L.Length == 1)
                        {
                            L = "0" + L;
                        }
                        S19[i] = S19[i].Substring(0, 2) + L + S19[i].Substring(4, S19[i].Length - 4);


                        // The checksum is the one's complement of the byte sum of count, address
                        // and data, kept to 8 bits by byte arithmetic. 05+08+00+AA+BB sums to
                        // 0x172, so the byte is 72 and the checksum is 8D.
                        byte CommCheck = 0;
                        for (int k = 2; k < S19[i].Length; k += 2)
                        {
                            CommCheck += (Convert.ToByte(S19[i].Substring(k, 2), 16));
                        }
                        String Comm1 = Convert.ToString((byte)~CommCheck, 16).ToUpper();
                        if (Comm1.Length == 1)
                        {
                            Comm1 = "0" + Comm1;
                        }
                        S19[i] += Comm1;
                    }
                }
                catch{
                    Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to format the S19 file");
                }
            }
            // The lines are passed on for saving even when formatting stopped part way.
            SaveS19ToFileName(S19);

        }

        private void button1_Click(object sender, EventArgs e)
        {
            bool ERROR=false;
            // Saving is blocked while any numeric box shows one of the error colours set by
            // CText_Modified. String boxes, check boxes and drop-downs are not checked.
            for (int i = 0; i < MyListControls.Count; i++)
            {
                if (MyListControls[i].Value.GetType() == typeof(TextBox))
                {
                    if ((((TextBox)MyListControls[i].Value).BackColor == ERRORCOLOR1) || (((TextBox)MyListControls[i].Value).BackColor == ERRORCOLOR2))
                    {
                        ERROR = true;
                    }
                }

            }
                    if (ERROR)
            {
                MessageBox.Show("Values that are out of range are shown in the colored entries and must be corrected before proceeding","Error");
                return;
            }
            // With a marker offset set, the ten entries from the one at MemStart+ModMarkOffset are
            // found by list position, not by address, and at least eleven entries must exist from
            // the marker on. Entries 4 and 7 after the marker must already hold 47 and are kept.
            // The others get fixed values and the two-digit year, month and day, while the
            // separators at Bytes[2] and Bytes[5] are not copied. MemStart 0x800 with offset 0x10
            // puts the marker at 0x810.
            if (MemoryList.Count > 0 && ModMarkOffset!=-1)
            {
                for (int i = 0; i < MemoryList.Count; i++)
                {
                    if (MemoryList[i].Address == MemStart + ModMarkOffset)
                    {
                        if (MemoryList.Count>i+10 && MemoryList[i + 4].Data == 47 && MemoryList[i + 7].Data == 47)
                        {
                            String Temp = DateTime.Now.ToString("yy/MM/dd");
                            byte[] Bytes = Encoding.ASCII.GetBytes(Temp);
                            MemoryList[i].Data = 65;
                            MemoryList[i + 1].Data = 45;
                            MemoryList[i + 2].Data = Bytes[0];
                            MemoryList[i + 3].Data = Bytes[1];
                            MemoryList[i + 5].Data = Bytes[3];
                            MemoryList[i + 6].Data = Bytes[4];
                            MemoryList[i + 8].Data = Bytes[6];
                            MemoryList[i + 9].Data = Bytes[7];
                            break;
                        }
                        else
                        {
                            // A marker that fails the check is reported and the search goes on, so
                            // a later entry with the same address can still be stamped.
                            Main.ErrorFormPntr.SetErrorMessage("An error occurred while trying to save a modified date to the config file.  This is most likely from an incorrect value in the offset of the .cfc file");
                        }
                    }
                }
            }
            CreateS19File();
        }

        /// <summary>
        /// Decimal mode shows the magnitude only. SignedDecimal takes the top one of NumBits bits as
        /// the sign, so a raw 8-bit 251 shows as -5.
        /// </summary>
        private void DisplayToCTextInFormat(Int64 Value, Int32 NumBits, DisplayType_CText DT, TextBox TBControl)
        {
            if (DT == DisplayType_CText.Binary)
            {
                 // Binary is padded with zeros to NumBits digits, but Hex is not padded, so 10 in
                 // an 8-bit field shows as A.
                 TBControl.Text = Convert.ToString(Value, 2).PadLeft(NumBits, '0');
            }
            if (DT == DisplayType_CText.Decimal)
            {
                TBControl.Text = Convert.ToString(Math.Abs(Value), 10);
            }
            if (DT == DisplayType_CText.SignedDecimal)
            {
                TBControl.Text = Convert.ToString(Value >= (1L << (NumBits - 1)) ? Value - (1L << NumBits) : Value, 10);
            }
            if (DT == DisplayType_CText.Hex)
            {
                TBControl.Text = Convert.ToString(Value, 16).ToUpper();
            }
        }

        private void DisplayToStrTextInFormat(Int32 NumBytes, List<Byte> BList, DisplayType_StrText DT, TextBox TBControl)
        {
            // The text is rebuilt one byte at a time, so TextChanged fires for each byte, which is
            // why callers set SkipStrTextModified first. Ascii maps each byte to the character
            // with that code, and Hex gives two upper-case digits per byte, so 10 and 255 give
            // 0AFF.
            TBControl.Text = "";
            foreach (Byte Val in BList)
            {
                if (DT == DisplayType_StrText.Ascii)
                {
                    TBControl.Text += Char.ConvertFromUtf32(Val);
                }
                if (DT == DisplayType_StrText.Hex)
                {
                    TBControl.Text += Val.ToString("X2");
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Started by MessageText_TextChanged, this runs once after the timer's default
            // interval of 100 ms, which the designer leaves unchanged. It drops any selection the
            // new message text got and then stops the timer.
            MessageText.SelectionLength = 0;
            timer1.Enabled = false;
        }

        private void MessageText_TextChanged(object sender, EventArgs e)
        {
            timer1.Enabled = true;
        }
    }
}
