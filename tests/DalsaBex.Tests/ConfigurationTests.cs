/*
 * Drives the configuration editor of the simulated board at FormArray[5] from start to finish.
 * OpenConfig starts the program with an adapter script that makes the board announce itself. It
 * then writes the layout file named after the board's part code and opens the editor. LoadFile
 * feeds an S-record file through the open dialog. Each test reads and sets the editor's controls
 * by their place on the first tab through Field. It queues dialog answers before the click that
 * raises them, and checks saved files through RecordData and bus frames through Traffic.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static DalsaBex.DynaClass;
using static DalsaBex.Tests.Ui;

namespace DalsaBex.Tests
{
    public class ConfigurationTests : Ui.Test
    {
        /// <summary>
        /// The layout has one CMEM line, one TAB line and 11 controls, which Field reaches as 0 to
        /// 10 in line order, because the three DROPLIST lines only supply the Modes choices. The
        /// checkbox and the LABEL and CTEXT after it share the tag En, and the tests expect those
        /// two to show and hide with the checkbox.
        /// </summary>
        private static readonly string[] Layout = {
            "CMEM,0x800,0x40,0x10", "TAB,Settings,230,10,480,200",
            "CTEXT,0,10,10,80,20,0x800,7,8,B,0,255,N", "CTEXT,0,10,100,60,20,0x801,7,8,D,0,200,N",
            "CTEXT,0,10,170,60,20,0x802,7,8,S,0,255,N", "CTEXT,0,10,240,60,20,0x803,3,8,H,0,255,N",
            "STRTEXT,Name,40,10,100,20,0x805,4,A,N", "STRTEXT,0,40,120,100,20,0x809,2,H,N",
            "DROPLIST,Modes,Off,0,N", "DROPLIST,Modes,On,1,N", "DROPLIST,Modes,Auto,2,N",
            "DROPDOWN,Mode,70,10,100,20,0x80B,7,2,Modes", "DROPDOWN,Mode2,70,120,100,20,0x80B,5,2,Modes",
            "CHECKBOX,Enable,100,10,100,20,0x80C,0,N,En", "LABEL,Follows,100,120,60,20,En",
            "CTEXT,0,100,190,60,20,0x80D,7,8,D,0,255,N,En" };
        /// <summary>
        /// The board's stored data as S-records: a header record, two data records and an end
        /// record. Both the file load and the board load read it.
        /// </summary>
        private static readonly string[] S19 = { "S0030000FC", "S1130800A564FE0BC041424344123460012A000037", "S10E0810412D32342F30312F30320ED6", "S9030000FC" };

        /// <summary>
        /// Set by each OpenConfig; Field reads from it.
        /// </summary>
        private static Configuration Config;

        /// <summary>
        /// Returns the i-th control on the editor's first tab. The tests rely on layout order, so,
        /// for example, index 8 is the Enable checkbox and 9 and 10 are its followers.
        /// </summary>
        private static Control Field(int i)
        {
            return Config.TabPointer.TabPages[0].Controls[i];
        }

        private static void OpenConfig(string[] Cfc, params string[] Script)
        {
            // The first two frames make board 5 announce itself and answer the part-code request,
            // which titles its form "1234-5679[5]". The test's own script lines follow them.
            Start(new[] { "18EFFF05 FF 00 01 02 40 01 02 03", "18EFF905 05 00 BC 61 4F" }.Concat(Script).ToArray());
            Run(() =>
            {
                // The layout file goes into the data folder's Configuration folder under the part
                // code's name, before StartConf opens the editor.
                WriteData("1234-5679.cfc", Cfc);
                // Waits up to two seconds for the board's form to appear with the part code in its
                // title.
                Assert.True(Pump(2000, () => FormArray[5] != null && FormArray[5].Text == "1234-5679[5]"));
                Click(FormArray[5], "StartConf");
                Config = ConfigFormArray[5];
            });
        }

        private static void LoadFile(params string[] Records)
        {
            string File19 = Path.Combine(DataDir, "in.s19");
            File.WriteAllLines(File19, Records);
            // The queued answer types the path into the open dialog that button2 raises.
            Answer("Open|" + File19);
            Click(Config, "button2");
        }

        [Fact]
        public void LoadFromFileFillsEveryFieldAndTheCheckBoxShowsItsFollowers()
        {
            OpenConfig(Layout);
            Run(() =>
            {
                LoadFile(S19);
                // The expected texts, one per field from 0 to 10, including the dropdown choices
                // and the captions of the checkbox and the label.
                Assert.Equal(new[] { "10100101", "100", "-2", "BC", "ABCD", "1234", "On", "Auto", "Enable", "Follows", "42" },
                    Enumerable.Range(0, 11).Select(i => Field(i).Text));
                Assert.True(((CheckBox)Field(8)).Checked);
                // Both followers show while the checkbox is set and hide once it is cleared.
                Assert.True(Field(9).Visible && Field(10).Visible);
                ((CheckBox)Field(8)).Checked = false;
                Assert.False(Field(9).Visible || Field(10).Visible);
            });
        }

        /// <summary>
        /// Checks each record's count and checksum and returns its data bytes in hex.
        /// </summary>
        private static string[] RecordData(string[] Lines)
        {
            return Lines.Select(L =>
            {
                // Skips the two type characters and parses each following pair, checksum included:
                // "S0030000FC" gives 03 00 00 FC.
                byte[] B = Enumerable.Range(0, L.Length / 2 - 1).Select(i => Convert.ToByte(L.Substring(2 + 2 * i, 2), 16)).ToArray();
                // The count byte covers the address, data and checksum, so 03 matches the three
                // bytes after it.
                Assert.Equal(B.Length - 1, B[0]);
                // All bytes, checksum included, must sum to FF in their low byte: 03+00+00+FC =
                // FF.
                Assert.Equal(0xFF, B.Sum(b => b) & 0xFF);
                // S3 and S7 records carry 4-byte addresses; the other types used here carry 2.
                int AddrLen = L[1] == '3' || L[1] == '7' ? 4 : 2;
                // Drops the count and checksum, leaving type, address and data, so "S0030000FC"
                // becomes "S0 0000 " with empty data.
                return L.Substring(0, 2) + " " + L.Substring(4, 2 * AddrLen) + " " + L.Substring(4 + 2 * AddrLen, L.Length - 6 - 2 * AddrLen);
            }).ToArray();
        }

        [Fact]
        public void SaveRefusesOutOfRangeValuesThenWritesTheRecordsWithTheDateAndOffersTheDownload()
        {
            OpenConfig(Layout);
            Run(() =>
            {
                LoadFile(S19);
                string Out = Path.Combine(DataDir, "out.abc");
                // Field 1 allows 0 to 200, so 250 turns it red.
                Field(1).Text = "250";
                Assert.Equal(Color.Red, Field(1).BackColor);
                Answer("OK");
                // The refusal raises a message that the queued OK closes, and no file is written.
                Click(Config, "button1");
                Assert.False(File.Exists(Out));
                Field(1).Text = "150";
                Field(3).Text = "5A";
                // Answers the save dialog with the path, the download offer with Yes and the final
                // message with OK.
                Answer("Save|" + Out, "Yes", "OK");
                Click(Config, "button1");
                // The expected date text is the ASCII of "A-" plus today's yy/MM/dd as bare hex,
                // and it lands in the record at 0x810.
                string Date = BitConverter.ToString(Encoding.ASCII.GetBytes("A-" + DateTime.Now.ToString("yy/MM/dd"))).Replace("-", "");
                // Field 1's 150 is written as 96 where the loaded 100 was 64, and the end record
                // gets address FFFF.
                Assert.Equal(new[] { "S0 0000 ", "S1 0800 A596FE05A041424344123460012A0000", "S1 0810 " + Date + "0E", "S9 FFFF " }, RecordData(File.ReadAllLines(Out)));
                DL_Form Download = FormArray[5].DL_Form_Pntr;
                // Accepting the offer leaves the download form open with the saved file named and
                // its send step enabled.
                Assert.True(Download.Visible);
                Assert.Equal(Out, Download.Controls["FileNameText"].Text);
                Assert.True(Download.Controls["Step3"].Enabled);
            });
        }

        [Fact]
        public void S3RecordsLoadAndSaveWithGapsStartingNewRecordsAndNoDateOffset()
        {
            // Here a 16-bit hex field sits at 0x800 and a decimal byte at 0x820, and the checkbox
            // has address -1.
            OpenConfig(new[] { "CMEM,0x800,0x40,-1", "TAB,Settings,230,10,480,200", "CTEXT,0,10,10,80,20,0x800,7,16,H,0,65535,N", "CTEXT,0,40,10,80,20,0x820,7,8,D,0,255,N", "CHECKBOX,Enabler,70,10,100,20,-1,0,N" });
            Run(() =>
            {
                // These are S3 records with 4-byte addresses: 0x800 holds 07 09 and 0x820 holds
                // 03, which read back as "709" and "3".
                LoadFile("S3060000000005F4", "S307000008000709E0", "S3060000082003CE", "S70500000000FA");
                Assert.Equal("709", Field(0).Text);
                Assert.Equal("3", Field(1).Text);
                // Cancel answers the second open dialog without choosing a file.
                Answer("Cancel");
                Click(Config, "button2");
                Field(1).Text = "4";
                string Out = Path.Combine(DataDir, "out.abc");
                // No declines the download offer, so the download form stays hidden.
                Answer("Save|" + Out, "No");
                Click(Config, "button1");
                // The gap after 0x801 starts a new record at 0x820, and the byte at address 0 read
                // from the file is written back.
                Assert.Equal(new[] { "S0 0000 ", "S3 00000000 05", "S3 00000800 0709", "S3 00000820 04", "S7 0000216E " }, RecordData(File.ReadAllLines(Out)));
                Assert.False(FormArray[5].DL_Form_Pntr.Visible);
            });
        }

        [Fact]
        public void TypingALoneMinusStrayCharactersLongNumbersAndWideCharactersKeepsTheFieldsWorking()
        {
            OpenConfig(Layout);
            Run(() =>
            {
                LoadFile(S19);
                // A lone minus is accepted while typing, and "-1-" ends up as "-10".
                Field(2).Text = "-";
                Field(2).Text = "-1-";
                Assert.Equal("-10", Field(2).Text);
                Answer("OK");
                // Eleven digits exceed field 1's limit of 200, and the field ends at that limit.
                Field(1).Text = "12345678901";
                Assert.Equal("200", Field(1).Text);
                // Field 4 holds four ASCII characters, so Ω becomes '?' and the rest is padded
                // with spaces.
                Field(4).Text = "A\u03A9";
                Assert.Equal("A?  ", Field(4).Text);
            });
        }

        [Fact]
        public void DuplicateDropDownChoiceIsRefusedAndTheContextMenuCopiesPastesAndChangesDisplay()
        {
            OpenConfig(Layout);
            Run(() =>
            {
                LoadFile(S19);
                Answer("OK");
                ((ComboBox)Field(7)).SelectedIndex = 1;
                // Lets the refusal and its message run before the check.
                Pump(300);
                Assert.Equal("Auto", Field(7).Text);
                // Opens field i's context menu as a right click would, and returns the menu.
                ContextMenuStrip Menu(int i)
                {
                    // Mono sets the menu's source control on a right click.
                    typeof(ContextMenuStrip).GetMethod("SetSourceControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Field(i).ContextMenuStrip, new object[] { Field(i) });
                    Field(i).ContextMenuStrip.Show(Field(i), Point.Empty);
                    return Field(i).ContextMenuStrip;
                }
                // Item 0 on field 1 copies its 100, and item 1 on field 10 pastes it.
                Menu(1).Items[0].PerformClick();
                Menu(10).Items[1].PerformClick();
                Assert.Equal("100", Field(10).Text);
                ContextMenuStrip Binary = Menu(0);
                // Item 6 switches field 0 from binary to hex, and afterwards it is the only
                // checked item of the nine.
                Binary.Items[6].PerformClick();
                Binary.Close();
                Assert.Equal("A5", Field(0).Text);
                Assert.Equal(new[] { false, false, false, false, false, false, true, false, false }, Binary.Items.Cast<ToolStripMenuItem>().Select(m => m.Checked));
                // The same item shows field 2's -2 as FE, its 8-bit two's complement.
                Menu(2).Items[6].PerformClick();
                Assert.Equal("FE", Field(2).Text);
            });
        }

        /// <summary>
        /// Splits the text into board frames of up to 7 ASCII bytes after the FE byte. (Length + 6)
        /// / 7 rounds up, so 16 characters give frames of 7, 7 and 2.
        /// </summary>
        private static string[] Packets(string Text)
        {
            return Enumerable.Range(0, (Text.Length + 6) / 7).Select(i => "18EFF905 FE " + BitConverter.ToString(Encoding.ASCII.GetBytes(Text.Substring(7 * i, Math.Min(7, Text.Length - 7 * i)))).Replace("-", " ")).ToArray();
        }

        [Fact]
        public void LoadFromBoardFillsTheFieldsOrReportsNoAnswer()
        {
            // The script waits for the program's read request and answers with the S19 lines, each
            // ending in CR LF, spread over frames.
            OpenConfig(Layout, new[] { "wait 18EF05F9 FE 24 31 53" }.Concat(Packets(string.Join("\r\n", S19) + "\r\n")).ToArray());
            Run(() =>
            {
                Click(Config, "StartDiag");
                Assert.Equal("10100101", Field(0).Text);
                Assert.Equal("ABCD", Field(4).Text);
                // The request goes out with its byte count of 4.
                Assert.Contains("18EF05F9 4 FE 24 31 53", Traffic());
                Assert.Contains(S19[1], FormArray[5].DL_Form_Pntr.Controls["LogText"].Text);
                // The script is used up, so the second read gets no answer and the error window
                // reports it.
                Click(Config, "StartDiag");
                Assert.Contains("no response", Main.ErrorFormPntr.ErrorText.Text);
            });
        }

        [Fact]
        public void DownloadSendsTheRecordsAndLogsWhatTheBoardSays()
        {
            // The script waits for the frame FE 0D 0A, then replies with bytes that the log must
            // show as Done.
            OpenConfig(Layout, "wait 18EF05F9 FE 0D 0A", "18EFF905 FE 44 6F 6E 65");
            Run(() =>
            {
                string File19 = Path.Combine(DataDir, "fw.s19");
                File.WriteAllLines(File19, S19);
                Click(FormArray[5], "StartDL");
                DL_Form Download = FormArray[5].DL_Form_Pntr;
                Assert.True(Download.Visible);
                Answer("Open|" + File19);
                Click(Download, "Step1");
                Click(Download, "Step2");
                // Step2 counts the records of the chosen file.
                Assert.StartsWith("4 records", Download.Controls["StatusLabel"].Text);
                Click(Download, "Step3");
                // Rebuilds the sent text from the program's frames after the first, dropping each
                // frame's id, byte count and FE byte.
                string Sent = string.Concat(Traffic().Where(t => t.StartsWith("18EF05F9")).Skip(1).Select(t => Encoding.ASCII.GetString(t.Split(' ').Skip(3).Select(h => Convert.ToByte(h, 16)).ToArray())));
                Assert.Equal(string.Join("\r\n", S19) + "\r\n", Sent);
                Assert.True(Pump(2000, () => Download.Controls["LogText"].Text == "Done"));
            });
        }
    }
}
