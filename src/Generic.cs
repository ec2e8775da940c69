/*
 * Finds the folder for shared data files and stores small per-user settings such as a firmware
 * folder and window positions. GetPublicFilePath first tries a current-user registry value, then a
 * machine-wide one, then a folder under local application data, and returns a path ending in a
 * backslash. RegistryHelper keeps each setting as a named value under a section subkey of the
 * application's per-user registry key. SaveSetting and GetSetting do all the registry work for the
 * other helpers.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;



namespace DalsaBex
{
    public class Generic
    {
        /// <summary>
        /// Limits the fallback warning to one message box per process, since the path lookup may
        /// run many times.
        /// </summary>
        static bool MessageShown = false;
        /// <summary>
        /// Gets the default folder path for storing public files.
        /// </summary>
        public static string GetPublicFilePath()
        {
            string s;

            s = (string)(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Solsavel Brass\SolteLor", "Data", ""));
            // A registry value that names a folder which no longer exists is treated the same as a
            // missing value.
            if (s == "" || !Directory.Exists(s))
            {
                s = (string)(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Solsavel Brass\SolteLor", "Data", ""));
                if (s == "" || !Directory.Exists(s))
                {
                    s = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    s = s + @"\Akron Brass\SolteLor";
                    if (!MessageShown) { MessageBox.Show("The default file location is missing so likely something failed during the program installation.  The file location will be at " + s, "Error"); MessageShown = true; }

                }
            }
            // The trailing backslash lets callers append a file name directly.
            if (!s.EndsWith(@"\")) s = s + @"\";
            return s;
        }
    }

    public class RegistryHelper
    {
        public static void SaveUserFileDir(string Dir)
        {
            SaveSetting("UserDir", "Firmware", Dir);
        }

        public static string LoadUserFileDir()
        {
            return GetSetting("UserDir", "Firmware", "");
        }

        public static void SaveLocation(Form Me)
        {
            SaveSetting(Me.Name, "X", Me.Location.X.ToString());
            SaveSetting(Me.Name, "Y", Me.Location.Y.ToString());
        }
        public static void LoadLocation(Form Me)
        {
            string X, Y;
            // Missing values give position 0,0; int.Parse throws if the stored text is not an
            // integer.
            X = GetSetting(Me.Name, "X", "0");
            Y = GetSetting(Me.Name, "Y", "0");
            // For example, stored values "120" and "45" place the form at (120, 45).
            Me.Location = new System.Drawing.Point(int.Parse(X), int.Parse(Y));
        }

        private static string FormRegKey(string sSect)
        {
            return sSect;
        }

        public static void SaveSetting(string Section, string Key, string Setting)
        {
            RegistryKey objRegistryKey;
            string KeyName = FormRegKey(Section);

            // CreateSubKey opens the section or creates it, so the first save needs no setup.
            objRegistryKey = Application.UserAppDataRegistry.CreateSubKey(KeyName);

            if (objRegistryKey == null)
                return;

            try
            {
                objRegistryKey.SetValue(Key, Setting);
            }
            catch (Exception ex)
            {
                Main.ErrorFormPntr.SetErrorMessage("An exception occurred in the RegistryHelper file =" + ex.Message);
            }
            finally
            {
                // The key is closed whether or not SetValue succeeded.
                objRegistryKey.Close();
            }
        }

        public static string GetSetting(string Section, string Key, string Default)
        {
            if (Default == null)
                Default = "";

            RegistryKey objRegistryKey;
            string KeyName = FormRegKey(Section);

            // Attempt to open the requested section.
            objRegistryKey = Application.UserAppDataRegistry.OpenSubKey(KeyName);

            if (objRegistryKey != null)
            {
                object Value;

                // Default is returned here when the section exists but lacks this value.
                Value = objRegistryKey.GetValue(Key, Default);
                objRegistryKey.Close();
                if (Value != null)
                {
                    // A stored value that is not a string, such as a number, yields null rather
                    // than the default.
                    if (Value is String)
                        return (string)Value;
                    return null;
                }
                return null;
            }

            // If we get here, the requested section did not exist.
            return Default;
        }

    }
}
