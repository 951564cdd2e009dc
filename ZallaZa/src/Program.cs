using System;
using System.Windows.Forms;

namespace ZallaZa
{
    static class Program
    {
        /// <summary>
        /// Owner of the message boxes: the main form of this instance.
        /// </summary>
        public static IWin32Window MainWindowHandle
        {
            get { return FormMain.me; }
        }

        /// <summary>
        /// Start of ZallaZa.exe; the fax printer hands over the SFF file and the options.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Druckaufnahme: der Ausdruck wird nur archiviert
            if (AnalyzeJob.ArchivePrintJob())
                return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new FormMain());
            }
            catch (ArgumentNullException ex)
            {
                // Config_Read_Registry: Installation unvollständig
                MessageBox.Show(ex.Message, Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
