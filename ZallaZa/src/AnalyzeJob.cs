using System;
using System.IO;

namespace ZallaZa
{
    /// <summary>
    /// A start by the fax printer while another instance records printouts (DragDropPrint):
    /// the printed SFF file goes into the archive instead of opening the send dialog.
    /// </summary>
    class AnalyzeJob
    {
        public static bool ArchivePrintJob()
        {
            string sffFile = null;
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                if (!args[i].StartsWith("/") && !args[i].StartsWith("-"))
                    sffFile = args[i];
            }
            if (sffFile == null || !DragDropPrint.isArchivePrintActive())
                return false;

            FormMain.Config_Read_ArchivList();
            FormMain.copy2Archive(sffFile);
            // Stationsdatei im temp löschen..
            try
            {
                File.Delete(sffFile);
            }
            catch (Exception) { }
            DragDropPrint.setPrintJobfinished();
            return true;
        }
    }
}
