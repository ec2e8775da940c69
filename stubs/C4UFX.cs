// Stand-in for the USB CAN adapter's driver: no adapter is here, so this plays a bus from the
// script named by the environment variable C4UFX_SCRIPT (see README.md). Without a readable
// script every call answers as with no adapter plugged in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CyUSB
{
    public class C4UFX
    {
        public enum CANBaud
        {
            Kbps250
        }

        public class CANMessage
        {
            public long ID;
            public byte DLC;
            public byte[] Data = new byte[8];
            public bool EID;
            public bool RTR;
            public byte MO;
            public byte SendOption;
        }

        private const int NoAdapter = -4;
        private static string[] Script = new string[0];
        private static int ScriptLine;
        private static readonly Queue<CANMessage> Due = new Queue<CANMessage>();
        private static readonly byte[] Registers = new byte[256];

        private static bool PluggedIn
        {
            get { return File.Exists(Environment.GetEnvironmentVariable("C4UFX_SCRIPT") ?? ""); }
        }

        private static string[] Fields(string Line)
        {
            int Hash = Line.IndexOf('#');
            if (Hash >= 0)
            {
                Line = Line.Substring(0, Hash);
            }
            return Line.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static byte[] Bytes(IEnumerable<string> Hex)
        {
            return Hex.Select(h => byte.Parse(h, NumberStyles.HexNumber)).ToArray();
        }

        /// <summary>
        /// Plays the script from the current line until a wait line holds it or it ends.
        /// </summary>
        private static void Play()
        {
            for (; ScriptLine < Script.Length; ScriptLine++)
            {
                string[] F = Fields(Script[ScriptLine]);
                if (F.Length == 0)
                {
                    continue;
                }
                switch (F[0].ToLowerInvariant())
                {
                    case "wait":
                        return;
                    case "reg":
                        Registers[byte.Parse(F[1], NumberStyles.HexNumber)] = byte.Parse(F[2], NumberStyles.HexNumber);
                        break;
                    default:
                        CANMessage Mess = new CANMessage { ID = long.Parse(F[0], NumberStyles.HexNumber), EID = true };
                        byte[] Data = Bytes(F.Skip(1));
                        Mess.DLC = (byte)Data.Length;
                        Array.Copy(Data, Mess.Data, Data.Length);
                        Due.Enqueue(Mess);
                        break;
                }
            }
        }

        public static int ResetInterface(int Dev, int Chan)
        {
            if (!PluggedIn)
            {
                return NoAdapter;
            }
            Script = File.ReadAllLines(Environment.GetEnvironmentVariable("C4UFX_SCRIPT"));
            ScriptLine = 0;
            Due.Clear();
            Array.Clear(Registers, 0, Registers.Length);
            Play();
            return 1;
        }

        public static int EnableTS(int Dev, int Chan)
        {
            return PluggedIn ? 1 : NoAdapter;
        }

        public static int ClearCANMess(int Dev, int Chan)
        {
            return PluggedIn ? 1 : NoAdapter;
        }

        public static int SetCANBaud(int Dev, int Chan, CANBaud Baud)
        {
            return PluggedIn ? 1 : NoAdapter;
        }

        public static int RecCANMess(int Dev, int Chan, long Mask, int Bits)
        {
            return PluggedIn ? 1 : NoAdapter;
        }

        public static int SetFilters(int Dev, int Chan, int Filter, long ID, bool Extended)
        {
            return PluggedIn ? 1 : NoAdapter;
        }

        /// <summary>
        /// A sent frame releases the script when it matches the wait line that holds it.
        /// </summary>
        public static int SendCANMess(int Dev, int Chan, CANMessage Mess, out int BytesProcessed)
        {
            BytesProcessed = 0;
            if (!PluggedIn)
            {
                return NoAdapter;
            }
            BytesProcessed = Mess.DLC;
            if (ScriptLine < Script.Length)
            {
                string[] F = Fields(Script[ScriptLine]);
                byte[] Want = Bytes(F.Skip(2));
                if (long.Parse(F[1], NumberStyles.HexNumber) == Mess.ID && Want.Length <= Mess.DLC && Want.SequenceEqual(Mess.Data.Take(Want.Length)))
                {
                    ScriptLine++;
                    Play();
                }
            }
            return 1;
        }

        public static int GetCANMess(int Dev, int Chan, ref CANMessage Mess)
        {
            if (!PluggedIn)
            {
                return -1;
            }
            if (Due.Count == 0)
            {
                return 0;
            }
            Mess = Due.Dequeue();
            return 1;
        }

        public static int GetNumCANMess(int Dev, int Chan)
        {
            return PluggedIn ? Due.Count : 0;
        }

        public static int ReadReg(int Dev, int Chan, int Reg, int Count, ref byte[] Data)
        {
            if (!PluggedIn)
            {
                return NoAdapter;
            }
            Array.Copy(Registers, Reg, Data, 0, Count);
            return 1;
        }

        public static int WriteReg(int Dev, int Chan, int Reg, int Count, byte[] Data)
        {
            if (!PluggedIn)
            {
                return NoAdapter;
            }
            Array.Copy(Data, 0, Registers, Reg, Count);
            return 1;
        }
    }
}
