/*
 * Shows the state of the CAN interface and the frames passing through it, and forwards the user's
 * actions to CAN_Interface. On load or Connect it initialises the interface and starts a 100 ms
 * timer whose every tick calls CANService. CAN_Interface reports back through the public Set and
 * Display methods, which switch indicator labels by index. Once enabled, the error timer fires a
 * single time after a second and then resets the error register.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CyUSB;

namespace DalsaBex
{
    public partial class CANForm : Form
    {
        private Label[] ConnectionLabels;
        private Label[] StatusLabels;

        public CANForm()
        {
            InitializeComponent();
            // The order in each array is the index contract for the two Set...Visible methods;
            // reordering an array changes which label an index shows, and an index outside the
            // array throws.
            ConnectionLabels = new Label[] { InterfaceOKLabel, NoInterfaceLabel, InterfaceErrorLabel, SendErrorLabel };
            StatusLabels = new Label[] { NoErrorsLabel, RXWarningLabel, TXWarningLabel, RXPassiveLabel, TXPassiveLabel, BusOffLabel, RX0OverflowLabel, RX1OverflowLabel };
        }

        private void CANForm_Load(object sender, EventArgs e)
        {
            // Reuses the Connect handler, so the interface is set up without a click.
            Connect_Click(sender, e);
        }

        private void Connect_Click(object sender, EventArgs e)
        {
            CAN_Interface.CANInit();
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            CAN_Interface.CANService();
        }

        public void disableTimer1()
        {
            timer1.Stop();
        }

        /// <summary>
        /// 0 Interface OK, 1 No Interface, 2 Interface Error, 3 Send Error.
        /// </summary>
        public void SetInterfaceConnectionLabelVisible(int Index, bool Visible)
        {
            ConnectionLabels[Index].Visible = Visible;
        }

        /// <summary>
        /// 0 No Errors, then one label for each error flag of register 2D, 0x02 up to 0x80.
        /// </summary>
        public void SetInterfaceStatusLabelVisible(int Index, bool Visible)
        {
            StatusLabels[Index].Visible = Visible;
        }

        public void SetCANErrorTimerState(bool State)
        {
            CANErrorTimer.Enabled = State;
        }

        private void CANErrorTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot, so each call of SetCANErrorTimerState(true)
            // leads to a single reset.
            CANErrorTimer.Stop();
            CAN_Interface.ResetErrorReg();
        }

        /// <summary>
        /// One line per frame: the id in 8 hex digits, the DLC and the data bytes.
        /// </summary>
        public void DisplayCANData(C4UFX.CANMessage Mess)
        {
            // Only the first DLC bytes are shown; for example, ID 0x18EF0105 with DLC 2 and data
            // 01 02 gives "18EF0105 2 01 02".
            CANData.Items.Add(Mess.ID.ToString("X8") + " " + Mess.DLC + " " + string.Join(" ", Mess.Data.Take(Mess.DLC).Select(b => b.ToString("X2"))));
            // Scrolls so the newest line stays in view.
            CANData.TopIndex = CANData.Items.Count - 1;
        }

        public void DisplayCANCount(int Count)
        {
            CANCount.Text = Count.ToString();
        }

        private void WhosThere_Click(object sender, EventArgs e)
        {
            CAN_Interface.SendWhosThere();
        }

        private void ProcessLiveCAN_CheckedChanged(object sender, EventArgs e)
        {
            CAN_Interface.ProcessLiveCAN(ProcessLiveCAN.Checked);
        }
    }
}
