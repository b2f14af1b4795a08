/*
 * Runs the main form as the message loop, and logs and shows any exception that escapes it.
 */
using System;
using System.Windows.Forms;

using NLog;

namespace Mobile.Finance
{
    internal static class AppStartup
    {
        public static readonly Logger Log = LogManager.GetLogger(MessageResources.LoggerName());

        [MTAThread]
        private static void Main()
        {
            try
            {
                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                // Logs the full text with the stack trace, while the box shows only the message.
                AppStartup.Log.Fatal(ex.ToString());
                MessageBox.Show(ex.Message, MessageResources.ErrorCaption());
            }
        }
    }
}
