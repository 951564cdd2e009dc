/*
 * Viewer entry point: each command-line argument is read whole, handed to SffDocument with
 * viewer.AddPage as the page callback, and its name is appended to the title. A NOSFF state gets a
 * warning, and any exception shows as error 002 before the next file is tried. The window opens
 * only after every file has been processed, so all pages sit in one column.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace IxmeZa.Fax.Faxviewer
{
  internal static class Program
  {
    /// <summary>
    /// Shows the pages of the SFF files named on the command line.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      Application.EnableVisualStyles();
      FormViewer viewer = new FormViewer();
      foreach (string file in args)
      {
        viewer.Text = viewer.Text + " - " + Path.GetFileName(file);
        try
        {
          byte[] data = File.ReadAllBytes(file);
          SffDocument doc = new SffDocument(ref data, viewer.AddPage);
          if (doc.state == SffDocument.enumSTATE.NOSFF)
          {
            MessageBox.Show("Die Datei \"" + file + "\" ist keine SFF-Datei!", "Faxviewer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        catch (Exception exp)
        {
          ExceptionMsg("002", exp);
        }
      }
      Application.Run(viewer);
    }

    public static void ExceptionMsg(string code, Exception exp)
    {
      MessageBox.Show("Fehler " + code + ": " + exp.Message, "Faxviewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
