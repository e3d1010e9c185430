/*
 * Serves as the application entry point: it starts the WinForms message loop with MainForm. It
 * also holds the connection string that MainForm sets once a database file is chosen.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using FlexCel.Core;

namespace Belnetor.DatabaseMiner
{
    static class Program
    {
        /// <summary>
        /// Stays empty until a database is selected.
        /// </summary>
        public static string connectionString = "";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
