/*
 * Starts the program against adapter scripts and checks what it sends and shows: the board
 * announcing itself, the path with no adapter, error flags, and the who's-there exchange. Traffic
 * lists each frame as id, byte count and data, so a script line with eight data bytes appears with
 * 8 after its id.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static DalsaBex.Tests.Ui;

namespace DalsaBex.Tests
{
    public class StartTests : Ui.Test
    {
        [Fact]
        public void ExampleBoardIsFoundAndAnswersThePartCodeRequest()
        {
            // Reads the example board's script by a path relative to the folder the tests run in.
            Start(System.IO.File.ReadAllLines("../../../../../stubs/board5.script"));
            Run(() =>
            {
                Assert.True(Pump(3000, () => Traffic().Length >= 3 && Shown(Main.CANFormPntr, "NoErrorsLabel")));
                // The board's announcement, the program's one-byte request and the board's answer,
                // in that order.
                Assert.Equal(new[] { "18EFFF05 8 FF 00 01 02 40 01 02 03", "18EF05F9 1 05", "18EFF905 5 05 00 BC 61 4F" }, Traffic().Take(3));
                Assert.True(Shown(Main.CANFormPntr, "InterfaceOKLabel"));
                Assert.Equal("1234-5679[5]", DynaClass.FormArray[5].Text);
                Assert.True(DynaClass.FormArray[5].Visible);
            });
        }

        [Fact]
        public void WithoutAdapterPollingStopsAndConnectTriesAgain()
        {
            // Null leaves C4UFX_SCRIPT unset, so no adapter is found.
            Start(null);
            Run(() =>
            {
                Assert.True(Pump(2000, () => Shown(Main.CANFormPntr, "NoInterfaceLabel")));
                Assert.False(Main.CANFormPntr.timer1.Enabled);
                Assert.False(Shown(Main.CANFormPntr, "InterfaceOKLabel"));
                // An empty script, with the variable set afterwards, makes an adapter available
                // for Connect.
                System.IO.File.WriteAllText(DataDir + "/bus.script", "");
                System.Environment.SetEnvironmentVariable("C4UFX_SCRIPT", DataDir + "/bus.script");
                Click(Main.CANFormPntr, "Connect");
                Assert.True(Pump(2000, () => Shown(Main.CANFormPntr, "InterfaceOKLabel")));
                Assert.False(Shown(Main.CANFormPntr, "NoInterfaceLabel"));
                // Polling resumes once the interface is found.
                Assert.True(Main.CANFormPntr.timer1.Enabled);
            });
        }

        [Fact]
        public void ErrorFlagsShowAndTheErrorTimerClearsThem()
        {
            // The script's only line leads to the RX1 overflow label, not the RX0 one.
            Start("reg 2D 80");
            Run(() =>
            {
                Assert.True(Pump(2000, () => Shown(Main.CANFormPntr, "RX1OverflowLabel")));
                Assert.False(Shown(Main.CANFormPntr, "NoErrorsLabel"));
                Assert.False(Shown(Main.CANFormPntr, "RX0OverflowLabel"));
                // Within four seconds the flag clears with no further input.
                Assert.True(Pump(4000, () => Shown(Main.CANFormPntr, "NoErrorsLabel")));
                Assert.False(Shown(Main.CANFormPntr, "RX1OverflowLabel"));
            });
        }

        [Fact]
        public void WhosThereIsAnsweredAndSentAndLiveProcessingCanBeTurnedOff()
        {
            // Board 5's who's-there frame, then a wait for the program's own, then a frame sent
            // after it.
            Start("18EAFF05 00 EE 00", "wait 18EAFFF9 00 EE 00", "18EFFF07 FF 00 01 02 40 01 02 03");
            Run(() =>
            {
                Assert.True(Pump(2000, () => Traffic().Length >= 2));
                // Exactly the board's request and the program's 8-byte reply.
                Assert.Equal(new[] { "18EAFF05 3 00 EE 00", "18EEFFF9 8 00 00 C0 28 00 81 00 00" }, Traffic());
                ((CheckBox)Main.CANFormPntr.Controls["ProcessLiveCAN"]).Checked = false;
                // With live processing off, the later frame is neither listed nor given a form, so
                // only the program's request is added.
                Click(Main.CANFormPntr, "WhosThere");
                Pump(600);
                Assert.Equal("18EAFFF9 3 00 EE 00", Traffic().Last());
                Assert.Null(DynaClass.FormArray[7]);
                Assert.Equal(3, Traffic().Length);
            });
        }
    }
}
