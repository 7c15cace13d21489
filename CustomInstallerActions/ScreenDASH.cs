using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using QuameRo;
using Microsoft.Win32;

namespace CustomInstallerActions
{
    [RunInstaller(true)]
    public partial class ScreenDASH : Installer
    {
        public ScreenDASH()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers an "Open with" verb for each extension in the File_Extensions resource. Any
        /// exception ends the loop, so later extensions are skipped and the error goes to the log.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // File extensions separated by a comma e.g (".png", ".wmf")
            string fileExtensionsCheck = CustomInstallerActions.Properties.Resources.File_Extensions;
            string verbName = "ScreenDASH!";
            string menustring = "Open with &ScreenDASH!";

            // Explorer replaces %1 with the clicked file's path, and the quotes keep a path with
            // spaces as one argument.
            string command = typeof(LogWriter).Assembly.Location + " \"%1\"";
            try
            {
                #region Check for Extensions
                // Entries are not trimmed, so the resource must list them without spaces, e.g.
                // ".png,.wmf".
                string[] fileExtensions = fileExtensionsCheck.Split(',');
                {
                    foreach (string extension in fileExtensions)
                    {
                        using (RegistryKey existingKey = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + extension, true))
                        {
                            RegistryKey key = existingKey;
                            if (key == null)
                            {
                                key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + extension);
                            }

                            object value = key.GetValue("");
                            // The extension's default value names its ProgID. A different existing
                            // value is kept in the saved state for Uninstall and replaced, so
                            // afterwards it always reads "ScreenDASH.exe".
                            if (value == null || value.ToString() != "ScreenDASH.exe")
                            {
                                stateSaver[extension] = value;
                                key.SetValue("", "ScreenDASH.exe");
                                value = key.GetValue("").ToString();
                            }

                            string progId = value.ToString();
                            key.Close();
                            if ((progId != null) && (progId.Length > 0))
                            {
                                // If this key is not found, the ProgID key is created under the
                                // current user's classes instead.
                                using (key = Registry.ClassesRoot.OpenSubKey("Software\\Classes\\" + progId, true))
                                {
                                    if (key == null)
                                        key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + progId);

                                    // Builds shell\ScreenDASH!\command to hold the launch command.
                                    // The verb key's own default value is the menu text, where &
                                    // marks S as the access key.
                                    string shell = "shell\\" + verbName + "\\command";
                                    RegistryKey subKey = key.CreateSubKey(shell);
                                    if (subKey != null)
                                    {
                                        subKey.SetValue("", command);
                                        subKey.Close();
                                        subKey = key.OpenSubKey("shell\\" + verbName, true);
                                        if (subKey != null)
                                        {
                                            subKey.SetValue("", menustring);
                                            subKey.Close();
                                        }
                                    }
                                    key.Close();
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Frame 0 is this method, so these entries are tagged "Install".
                LogWriter.WriteLog(new StackTrace().GetFrame(0).GetMethod().Name, "Error: " + ex.ToString());
            }
            finally
            {
                LogWriter.WriteLog(new StackTrace().GetFrame(0).GetMethod().Name, "Successfully wrote values to registry");
            }
        }
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            try
            {
                // DeleteSubKeyTree throws when the key is missing, so each tree is deleted only
                // after opening it succeeds.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\ScreenDASH"))
                {
                    if (key != null)
                    {
                        Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\ScreenDASH");
                        key.Close();
                    }
                }

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Classes\\ScreenDASH.exe"))
                {
                    if (key != null)
                    {
                        Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\ScreenDASH.exe");
                        key.Close();
                    }
                }
                // Each extension that still names ScreenDASH.exe gets back the ProgID that Install
                // kept in the saved state, or loses the value when there was none.
                foreach (string extension in CustomInstallerActions.Properties.Resources.File_Extensions.Split(','))
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + extension, true))
                    {
                        if (key != null && "ScreenDASH.exe".Equals(key.GetValue("")))
                        {
                            object original = savedState == null ? null : savedState[extension];
                            if (original == null)
                                key.DeleteValue("");
                            else
                                key.SetValue("", original);
                        }
                    }
                }
                if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenDASH", "app.settings.xml")))
                {
                    File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenDASH", "app.settings.xml"));
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(new StackTrace().GetFrame(0).GetMethod().Name, "Error: " + ex.ToString());
            }
            finally
            {
                LogWriter.WriteLog(new StackTrace().GetFrame(0).GetMethod().Name, "Successfully removed values to registry");
            }
        }
    }
}
