/*
 * Collects helper methods for file dialogs and updating. IsFileLocked probes a file by opening it
 * for read and write access. CheckCanRead and CheckCanWrite are CancelEventArgs handlers for open
 * and save dialogs. Each runs that probe on the chosen file, warns the user and cancels when the
 * probe fails. AutoUpdate sets up AutoUpdater.NET to download into a new temporary folder and
 * check a feed named after the executable. When forced is true, the update becomes mandatory.
 * Every error during that setup is swallowed, so a failed check leaves the program running.
 */
using AutoUpdaterDotNET;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Swiss;

namespace ZendeNo
{
    static class Utils
    {
        public static bool IsFileLocked(string filename)
        {
            try
            {
                // A file that does not exist counts as unlocked, so a save dialog can accept a new
                // name.
                if (File.Exists(filename))
                {
                    // The stream is opened and closed at once. Any failure, whether a sharing
                    // violation, a read-only attribute or denied access, lands in the catch and
                    // reports the file as locked.
                    using (var stream = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite)) { }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                return true;
            }
        }

        internal static void AutoUpdate(bool forced = false)
        {
            try
            {
                // A random name gives each call its own download folder under the temp directory.
                var updateFolder = Path.Combine(Path.GetTempPath(), "AutoUpdater_" + Path.GetRandomFileName());
                Directory.CreateDirectory(updateFolder);

                // The feed path uses the lowercase executable name without its extension, so
                // "ZendeNo.exe" becomes "zendeno".
                var strAppExe = Path.GetFileNameWithoutExtension(IniFile.AppExe).ToLower();

                AutoUpdater.DownloadPath = updateFolder;
                AutoUpdater.Start("https://updates.example/sites/default/files/" + strAppExe + "/update.xml");
                if (forced)
                {
                    AutoUpdater.Mandatory = true;
                    AutoUpdater.UpdateMode = Mode.Forced;
                }
                // Together with RemindLaterAt = 1, "remind me later" postpones the prompt by one
                // day.
                AutoUpdater.RemindLaterTimeSpan = RemindLaterFormat.Days;
                AutoUpdater.RemindLaterAt = 1;
            }
            catch
            {
                // Any exception ends the method silently, so no update check takes place.
                return;
            }
        }


        public static void CheckCanRead(object sender, CancelEventArgs e)
        {
            // The sender must be an OpenFileDialog; any other sender makes this cast throw.
            var fn = ((OpenFileDialog)sender).FileName;
            var isLocked = IsFileLocked(fn);
            if (isLocked)
            {
                // The extension is shown without its dot and in upper case, so "data.csv" shows as
                // "CSV".
                MessageBox.Show("The " + Path.GetExtension(fn).Trim(new[] { '.' }).ToUpper() + " file '" + Path.GetFileName(fn) + "' is either in use, read-only or blocked and cannot be opened for reading.", "RALNEDEX Designs", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // When this handler is attached to a dialog's FileOk event, setting Cancel keeps the
            // dialog open so that the user can choose another file.
            e.Cancel = isLocked;
        }

        public static void CheckCanWrite(object sender, CancelEventArgs e)
        {
            var fn = ((SaveFileDialog)sender).FileName;
            var isLocked = IsFileLocked(fn);
            if (isLocked)
            {
                MessageBox.Show("The " + Path.GetExtension(fn).Trim(new[] { '.' }).ToUpper() + " file '" + Path.GetFileName(fn) + "' is either in use, read-only or blocked and cannot be opened for writing.", "RALNEDEX Designs", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            e.Cancel = isLocked;
        }

    }
}
