using System;
using System.ComponentModel;  // CancelEventArgs
using System.Linq;
using System.Windows.Forms;

namespace RemoteInstruments
{
    public class WinUtilities
    {
        /// <summary>
        /// Opens a stream for writing using retries to prevent errors when another thread or external program
        /// is trying to access the file.
        /// </summary>
        /// <returns>Stream writer.</returns>
        public static System.IO.StreamWriter CreateStreamWriter(string fileName, bool append)
        {
            uint maxTries = 20;
            for (; ; )
            {
                try
                {
                    return new System.IO.StreamWriter(fileName, append);
                }
                catch (System.IO.IOException e)
                {
                    if (--maxTries == 0)
                        throw e;
                }
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Parse a text box as integer number.
        /// </summary>
        /// <returns>A parsed value.</returns>
        public static int ParseIntBox(TextBox box, int min, int max, int def)
        {
            int value;
            if (!int.TryParse(box.Text, out value) || value < min || value > max)
            {
                value = def;
                box.Text = value.ToString();
            }
            return value;
        }

        /// <summary>
        /// Parse a text box as real number.
        /// </summary>
        /// <returns>A parsed value.</returns>
        public static double ParseDoubleBox(TextBox box, double min, double max, double def)
        {
            double value;
            if (!double.TryParse(box.Text, out value) || value < min || value > max)
            {
                value = def;
                box.Text = value.ToString();
            }
            return value;
        }


        /// <summary>
        /// For example, 90061 gives "1 days, 01:00:01".
        /// </summary>
        public static string FormatSeconds(uint seconds)
        {
            uint left = seconds % (24 * 3600);
            uint leftover = left % 3600;
            return (seconds / (24 * 3600)).ToString() + " days, " + (left / 3600).ToString("d02") + ":" +
                (leftover / 60).ToString("d02") + ":" + (leftover % 60).ToString("d02");
        }

        /// <summary>
        /// Enables or disables all buttons on a control and its child controls.
        /// </summary>
        public static void EnableButtons(Control.ControlCollection controls, bool enable)
        {
            // Buttons are not searched for children. Every other control is searched recursively.
            foreach (Control control in controls)
            {
                if (control is Button)
                {
                    control.Enabled = enable;
                }
                else
                {
                    // Recursion.
                    EnableButtons(control.Controls, enable);
                }
            }
        }

        /// <summary>
        /// In a menu disables all menu items of its drop-down.
        /// </summary>
        public static void DisableSubItems(ToolStripMenuItem menuItem)
        {
            foreach (ToolStripItem item in menuItem.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    item.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Falls back to the drive colon when there is no backslash. With neither, the result is
        /// empty.
        /// </summary>
        public static string GetPath(string fileName)
        {
            int slash = fileName.LastIndexOf('\\');
            string path = "";
            if (slash < 0)
                slash = fileName.LastIndexOf(':');
            if (slash >= 0)
                path = fileName.Substring(0, slash + 1);
            return path;
        }

        /// <summary>
        /// The complement of GetPath. With no separator, the whole name is returned.
        /// </summary>
        public static string GetFileNameBody(string fileName)
        {
            int slash = fileName.LastIndexOf('\\');
            string body = fileName;
            if (slash < 0)
                slash = fileName.LastIndexOf(':');
            if (slash >= 0)
                body = fileName.Substring(slash + 1);
            return body;
        }

        /// <summary>
        /// Check for saving a modified setting when closing.
        /// </summary>
        /// <param name="modified">Whether modified.</param>
        /// <param name="e">Event specifiers from closing.</param>
        /// <returns>True if needs to be saved.</returns>
        public static bool SaveModifiedSettings(bool modified, FormClosingEventArgs e)
        {
            if (modified)
            {
                var result = MessageBox.Show("Do you want to save the changes?", "Settings Modified",
                  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Cancel)
                    e.Cancel = true;
                else if (result == DialogResult.Yes)
                    return true;
            }
            return false;
        }
    }
}
