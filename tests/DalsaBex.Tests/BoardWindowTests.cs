/*
 * Drives the program end to end through a scripted CAN bus and its real windows. It checks how
 * name frames open board windows, how part code answers rename them and load pictures, and how
 * diagnostic and configuration modes build and remove their layouts. Strings given to Start are
 * script lines: a hex ID with data bytes to deliver, or a wait line that holds back the rest until
 * the program sends a matching frame. The theory at the end calls DiagValue and FormatDiagValue
 * directly, with no window.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static DalsaBex.DynaClass;
using static DalsaBex.Tests.Ui;

namespace DalsaBex.Tests
{
    public class BoardWindowTests : Ui.Test
    {
        private const string Name5 = "18EFFF05 FF 00 01 02 40 01 02 03";

        private static FormTemplate[] BoardWindows()
        {
            return MainWindow.MdiChildren.OfType<FormTemplate>().Where(f => !f.IsDisposed).ToArray();
        }

        [Fact]
        public void NameFrameOpensOneFreshWindowAndAddress254GetsTheConflictWindow()
        {
            // Address 5 announces itself twice and 254 once. The request to 5 is expected twice,
            // yet only one live board window and one configuration window exist for it; 254 gets a
            // window flagged as a conflict and is never sent anything.
            Start(Name5, Name5, "18EFFFFE FF 00 01 02 40 01 02 04");
            Run(() =>
            {
                Assert.True(Pump(2000, () => FormArray[254] != null));
                FormTemplate Board = FormArray[5];
                Assert.Equal("Board Type 1034", Board.Text);
                Assert.Equal("5", Board.Controls.Find("AddrText", true)[0].Text);
                Assert.Equal("66051", Board.Controls.Find("SerialNumText", true)[0].Text);
                Assert.Equal("00010240010203", Board.Controls.Find("IDString", true)[0].Text);
                Assert.Equal(2, Traffic().Count(t => t == "18EF05F9 1 05"));
                Assert.Equal(2, BoardWindows().Length);
                Assert.Equal(2, MainWindow.MdiChildren.OfType<Configuration>().Count(f => !f.IsDisposed));
                Assert.EndsWith("[Conflict]", FormArray[254].Text);
                Assert.True(FormArray[254].ErrorNodeLabel.Visible);
                Assert.False(FormArray[254].MessageText.Visible);
                Assert.DoesNotContain(Traffic(), t => t.StartsWith("18EFFEF9"));
            });
        }

        [Fact]
        public void StandardNameFrameOpensAWindowAStrayAnswerIsIgnoredAndSendMessageMarksTheBoardsBoxes()
        {
            // The name comes with an 18EE ID rather than 18EF. The later answer from address 6
            // reaches ProcessCANMessage with no window at 6, and the test only needs that to pass
            // without throwing.
            Start("18EEFF05 FF 00 01 02 40 01 02 03", "18EFF905 05 00 BC 61 4F");
            Run(() =>
            {
                WriteData("1234-5679.cfd", "BWLTEXT,0,50,10,80,20,1,B,2,1,0,D,0");
                Assert.True(Pump(2000, () => FormArray[5] != null && FormArray[5].Text == "1234-5679[5]"));
                CAN_Interface.ProcessCANMessage(new CyUSB.C4UFX.CANMessage { ID = 0x18EFF906, DLC = 5, Data = new byte[] { 5, 0, 0xBC, 0x61, 0x50, 0, 0, 0 } });
                Click(FormArray[5], "StartDiag");
                // The box with text x is the only one expected to turn red after SendMessage(5,
                // 0).
                AddDynTextBox(5, 0, 0, 10, 10, "x");
                SendMessage(5, 0);
                Assert.Equal(new[] { "x" }, FormArray[5].Controls.OfType<TextBox>().Where(t => t.BackColor == Color.Red).Select(t => t.Text));
            });
        }

        [Fact]
        public void PartCodeAnswerNamesTheBoardAndShowsItsPicture()
        {
            // Board 5 shows its part's 20-pixel picture in both of its windows, while board 6,
            // with no picture written for its part, shows the 8-pixel unavailable image.
            Start(Name5, "18EFF905 05 00 BC 61 4F", "18EFFF06 FF 00 01 02 40 01 02 09", "18EFF906 05 00 BC 61 50");
            Run(() =>
            {
                new Bitmap(20, 10).Save(Path.Combine(DataDir, "Configuration", "1234-5679.jpg"), ImageFormat.Jpeg);
                new Bitmap(8, 8).Save(Path.Combine(DataDir, "Configuration", "unavailable.jpg"), ImageFormat.Jpeg);
                Assert.True(Pump(2000, () => FormArray[6] != null && FormArray[6].BoardPic.Image != null));
                Assert.Equal("1234-5679[5]", FormArray[5].Text);
                Assert.Equal("1234", FormArray[5].Controls.Find("BTypeText", true)[0].Text);
                Assert.Equal("5679", FormArray[5].Controls.Find("PCodeText", true)[0].Text);
                Assert.Equal(20, FormArray[5].BoardPic.Image.Width);
                Assert.Equal(20, ConfigFormArray[5].BoardPic.Image.Width);
                Assert.Equal(8, FormArray[6].BoardPic.Image.Width);
            });
        }

        [Fact]
        public void DiagnosticModeBuildsTheLayoutAndShowsLiveValues()
        {
            // The wait lines hold the part code answer until the board is asked, and hold the
            // diagnostic frames until diagnostic mode is entered.
            Start(Name5, "wait 18EF05F9 05", "18EFF905 05 00 BC 61 4F",
                "wait 18EF05F9 FE 24 31 58 31", "18EFF905 FD 01 80 FF 38 01 F7 8A", "18EFF905 FD 02 80");
            Run(() =>
            {
                WriteData("1234-5679.cfd",
                    "' diagnostics", "FORM,600,420", "TAB,Main,230,10,560,160", "FRAME,Values,5,5,300,120",
                    "LABEL,Speed,10,10,60,14", ".BACKCOLOR,0xFF0000FF", "LABEL,Oops,1",
                    "BIT,Running,30,10,80,14,1,2,128,LE,LG",
                    "BWLTEXT,0,50,10,80,20,1,SW,3,1,0,D,0",
                    "BWLTEXT,0,50,100,80,20,1,W,5,0.5,10,D,0.0",
                    "BFTEXT,0,80,10,80,20,1,6,1,4,1,0,H,0");
                Assert.True(Pump(2000, () => FormArray[5] != null && FormArray[5].Text == "1234-5679[5]"));
                FormTemplate Board = FormArray[5];
                Click(Board, "StartDiag");
                Assert.Contains("18EF05F9 5 FE 24 31 58 31", Traffic());
                // The malformed LABEL line is reported in the error window while the rest of the
                // layout still loads.
                Assert.Contains("LABEL,Oops,1", Main.ErrorFormPntr.ErrorText.Text);
                Control[] Page = Board.TabPointer.TabPages[0].Controls.Cast<Control>().ToArray();
                Assert.Equal(new[] { "Values", "Speed", "", "Running", "0", "0", "0" }, Page.Select(c => c.Text));
                Assert.True(Pump(2000, () => Page[6].Text != "0"));
                Assert.Equal(Color.Green, Page[2].BackColor);
                Assert.Equal(Color.Blue.ToArgb(), Page[1].BackColor.ToArgb());
                // From frame FD 01 80 FF 38 01 F7 8A: FF 38 as a signed word is -200, 01 F7 is 503
                // and 503 × 0.5 + 10 = 261.5, and four bits from bit 1 of F7 into 8A give 1110,
                // shown as E.
                Assert.Equal(new[] { "-200", "261.5", "E" }, Page.Skip(4).Select(c => c.Text));
                Click(Board, "StartDiag");
                // Leaving sends the same request with only its last byte changed, and the tab
                // control goes with every control on it.
                Assert.Equal("18EF05F9 5 FE 24 31 58 30", Traffic().Last());
                Assert.Null(Board.TabPointer);
                Assert.True(Page.All(c => c.IsDisposed));
            });
        }

        [Fact]
        public void MissingLayoutGivesItsMessageAndNothingElse()
        {
            Start(Name5);
            Run(() =>
            {
                Assert.True(Pump(2000, () => FormArray[5] != null));
                // With no layout file a message is answered, and then nothing changes:
                // StartDiag_Click sends its request only after EnterDiagnosticMode succeeds.
                Answer("OK");
                Click(FormArray[5], "StartDiag");
                Assert.Equal("Enter Diagnostic Mode", FormArray[5].Controls.Find("StartDiag", true)[0].Text);
                Assert.DoesNotContain(Traffic(), t => t.Contains("FE 24 31 58"));
            });
        }

        [Fact]
        public void ConfigurationModeShowsTheLayoutAndClosingHidesIt()
        {
            Start(Name5, "18EFF905 05 00 BC 61 4F");
            Run(() =>
            {
                // These lines must yield exactly one TextBox, one ComboBox holding the two
                // DROPLIST entries in order, and one CheckBox.
                WriteData("1234-5679.cfc", "CMEM,0x800,0x40,-1", "TAB,Settings,230,10,480,200",
                    "DROPLIST,Modes,Off,0,N", "DROPLIST,Modes,On,1,N",
                    "CTEXT,0,10,10,80,20,0x800,7,8,D,0,200,N", "DROPDOWN,Mode,40,10,120,20,0x801,7,4,Modes",
                    "CHECKBOX,Enable,70,10,100,20,0x802,0,N,En");
                Assert.True(Pump(2000, () => FormArray[5] != null && FormArray[5].Text == "1234-5679[5]"));
                Configuration Config = ConfigFormArray[5];
                Click(FormArray[5], "StartConf");
                Assert.True(Config.Visible);
                Assert.Equal("Exit Configuration Mode", FormArray[5].StartConf.Text);
                Control[] Page = Config.TabPointer.TabPages[0].Controls.Cast<Control>().ToArray();
                Assert.Equal(new[] { typeof(TextBox), typeof(ComboBox), typeof(CheckBox) }, Page.Select(c => c.GetType()));
                Assert.Equal(new object[] { "Off", "On" }, ((ComboBox)Page[1]).Items.Cast<object>());
                Click(FormArray[5], "StartConf");
                Assert.False(Config.Visible);
                Assert.Null(Config.TabPointer);
                Assert.Equal("Enter Configuration Mode", FormArray[5].StartConf.Text);
            });
        }

        /// <summary>
        /// CT 1 takes the bit field path, as the last case's 12 shows. In the other cases, BWL 0 to
        /// 2 read FF, FF FF and FF FF 00 00 unsigned, 3 reads FF as -1, 4 reads FF 00 at byte 3 as
        /// -256, and 5 reads FF FF FF 06 as -250, then × 0.5 + 3 = -122.0. The hex case reads 00
        /// 00, giving 0 × 2 + 1 = 1. The bit field takes five bits from bit 1 of 02 into 40, giving
        /// 18, shown as 12.
        /// </summary>
        [Theory]
        [InlineData(2, 0, 2, 0, 0, 1, 0, false, "0", "255")]
        [InlineData(2, 1, 2, 0, 0, 1, 0, false, "0", "65535")]
        [InlineData(2, 2, 2, 0, 0, 1, 0, false, "0", "4294901760")]
        [InlineData(2, 3, 2, 0, 0, 1, 0, false, "0", "-1")]
        [InlineData(2, 4, 3, 0, 0, 1, 0, false, "0", "-256")]
        [InlineData(2, 5, 2, 0, 0, 0.5, 3, false, "0.0", "-122.0")]
        [InlineData(2, 1, 4, 0, 0, 2, 1, true, "", "1")]
        [InlineData(1, 0, 4, 1, 5, 1, 0, true, "", "12")]
        public void DiagnosticValuesDecode(int CT, int BWL, int SByte, int SBit, int NumBits, float M, float B, bool Hex, string Format, string Shown)
        {
            // The byte, word and long cases share these bytes; bit field and BWL 5 cases swap in
            // their own frames.
            byte[] Data = { 0xFD, 0x01, 0xFF, 0xFF, 0x00, 0x00, 0x01, 0x00 };
            if (NumBits > 0) Data = new byte[] { 0xFD, 0x01, 0, 0, 0x02, 0x40, 0, 0 };
            if (BWL == 5) Data = new byte[] { 0xFD, 0x01, 0xFF, 0xFF, 0xFF, 0x06, 0, 0 };
            Tag_Properties Tag = new Tag_Properties { CT = (ControlType)CT, BWL = (Type_BWL)BWL, SByte = SByte, SBit = SBit, NumBits = NumBits, ScaleM = M, OffsetB = B, DispHex = Hex, Format = Format };
            Assert.Equal(Shown, FormTemplate.FormatDiagValue(Tag, FormTemplate.DiagValue(Tag, Data)));
        }
    }
}
