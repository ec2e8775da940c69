/*
 * Gives the tests one STA thread that owns every window: Run queues work onto it, waits, and
 * rethrows any failure in the test. Start resets the program's static state and points the
 * registry's Data value at a new temp folder. It also points C4UFX_SCRIPT at the test's script,
 * then shows Main. Test.Dispose restores the Data value read when the class loaded. Answer queues
 * replies that a timer on that thread hands to modal dialogs, which works because a modal dialog
 * keeps pumping the thread's messages.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CyUSB;
using DalsaBex;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalsaBex.Tests
{
    /// <summary>
    /// Runs the program's windows on one thread, as Program does, with a data folder and an
    /// adapter script of the test's own.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Work items for the UI thread. Its loop never ends, and the thread is a background one so
        /// the test process can still exit.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        public static string DataDir;
        public static Main MainWindow;
        /// <summary>
        /// The Data value as found before any test ran, or null if it was absent.
        /// </summary>
        private static object SavedData;

        /// <summary>
        /// Puts back the user's own data folder after each test.
        /// </summary>
        public abstract class Test : IDisposable
        {
            public void Dispose()
            {
                // CreateSubKey opens the key, creating it if needed.
                RegistryKey Key = Registry.CurrentUser.CreateSubKey(@"Software\Solsavel Brass\SolteLor");
                if (SavedData == null) Key.DeleteValue("Data", false); else Key.SetValue("Data", SavedData);
                Key.Close();
            }
        }

        /// <summary>
        /// Runs before Start's OpenSubKey, which needs the key to exist; CreateSubKey makes it
        /// here.
        /// </summary>
        static Ui()
        {
            SavedData = Registry.CurrentUser.CreateSubKey(@"Software\Solsavel Brass\SolteLor").GetValue("Data");
            Thread T = new Thread(() => { foreach (Action A in Work.GetConsumingEnumerable()) A(); });
            // WinForms windows and dialogs need a single-threaded apartment.
            T.SetApartmentState(ApartmentState.STA);
            T.IsBackground = true;
            T.Start();
        }

        public static void Run(Action A)
        {
            Exception Error = null;
            ManualResetEventSlim Done = new ManualResetEventSlim();
            // The error is kept and Done is set even when A throws, so the waiting test never
            // hangs.
            Work.Add(() => { try { A(); } catch (Exception E) { Error = E; } Done.Set(); });
            Done.Wait();
            // Rethrows on the test thread with the original stack trace.
            if (Error != null) ExceptionDispatchInfo.Capture(Error).Throw();
        }

        /// <summary>
        /// Starts the program on a fresh data folder with the given script lines (null: no adapter).
        /// </summary>
        public static void Start(params string[] Script)
        {
            Run(() =>
            {
                if (MainWindow != null) MainWindow.Dispose();
                // Makes sure the dialog timer exists, then drops any answers a previous test left
                // unused.
                Answer();
                while (Answers.TryDequeue(out string Old)) { }
                DataDir = Path.Combine(Path.GetTempPath(), "dalsabex-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(DataDir, "Configuration"));
                // Opened writable; the static constructor has already created the key.
                Registry.CurrentUser.OpenSubKey(@"Software\Solsavel Brass\SolteLor", true).SetValue("Data", DataDir);
                string ScriptFile = Path.Combine(DataDir, "bus.script");
                if (Script != null) File.WriteAllLines(ScriptFile, Script);
                // Setting null removes the variable.
                Environment.SetEnvironmentVariable("C4UFX_SCRIPT", Script == null ? null : ScriptFile);
                // Clears all 256 slots of both form tables so that no board form from a previous
                // test remains.
                Array.Clear(DynaClass.FormArray, 0, 256);
                Array.Clear(DynaClass.ConfigFormArray, 0, 256);
                CAN_Interface.CANInterfaceStatus = CAN_Interface.CANSTAT.UNKNOWN;
                CAN_Interface.ProcessLiveCAN(true);
                MainWindow = new Main();
                MainWindow.Show();
            });
        }

        /// <summary>
        /// Lets the windows work until the condition holds or the time runs out.
        /// </summary>
        public static bool Pump(int Ms, Func<bool> Until = null)
        {
            // For example, Pump(300) with no condition processes events for 300 ms and returns
            // true.
            DateTime End = DateTime.Now.AddMilliseconds(Ms);
            while (DateTime.Now < End)
            {
                Application.DoEvents();
                if (Until != null && Until()) return true;
                Thread.Sleep(10);
            }
            // On timeout the condition gets one last check.
            return Until == null || Until();
        }

        public static string[] Traffic()
        {
            return ((ListBox)Main.CANFormPntr.Controls["CANData"]).Items.Cast<string>().ToArray();
        }

        public static bool Shown(Control Parent, string Name)
        {
            // Single throws unless exactly one control in the tree has the name.
            return Parent.Controls.Find(Name, true).Single().Visible;
        }

        public static void Click(Control Parent, string Name)
        {
            ((Button)Parent.Controls.Find(Name, true).Single()).PerformClick();
        }

        private static readonly ConcurrentQueue<string> Answers = new ConcurrentQueue<string>();
        /// <summary>
        /// The dialog last answered or closed; it is skipped so that a dialog still closing is not
        /// answered twice.
        /// </summary>
        private static Form LastDialog;
        /// <summary>
        /// Created once and kept for all tests; it ticks on the UI thread.
        /// </summary>
        private static System.Windows.Forms.Timer DialogTimer;

        /// <summary>
        /// Answers the program's next modal dialogs in turn: each answer is the button's text,
        /// after a '|' the file name to type first. A dialog beyond them is closed.
        /// </summary>
        public static void Answer(params string[] Texts)
        {
            foreach (string T in Texts) Answers.Enqueue(T);
            // Later calls only add answers.
            if (DialogTimer != null) return;
            DialogTimer = new System.Windows.Forms.Timer { Interval = 100 };
            DialogTimer.Tick += (s, e) =>
            {
                Form F = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f != LastDialog && f.Visible);
                string A;
                if (F == null) return;
                LastDialog = F;
                if (!Answers.TryDequeue(out A))
                {
                    // A dialog with no queued answer is closed so the program can go on.
                    F.Close();
                    return;
                }
                string[] Parts = A.Split('|');
                Control[] All = Descendants(F);
                // Types the file name into the first editable combo box.
                if (Parts.Length > 1) All.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = Parts[1];
                // Compares button text with its '&' mnemonic markers removed, so "&Yes" matches
                // Yes.
                All.OfType<Button>().First(b => b.Text.Replace("&", "") == Parts[0]).PerformClick();
            };
            DialogTimer.Start();
        }

        private static Control[] Descendants(Control C)
        {
            // Depth first, with each control before its children.
            return C.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c))).ToArray();
        }

        public static void WriteData(string Name, params string[] Lines)
        {
            // Writes into the Configuration folder that Start created.
            File.WriteAllLines(Path.Combine(DataDir, "Configuration", Name), Lines);
        }
    }
}
