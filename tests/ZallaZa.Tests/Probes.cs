using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ZallaZa.Tests
{
    /// <summary>
    /// ZallaZa's start in a process of its own (GetParams reads the process's command line): creates
    /// FormMain as Program does, shows it, runs the probe named in ZALLAZA_PROBE and prints what it sees.
    /// Every message box is answered "Yes" and printed.
    /// </summary>
    static class Probes
    {
        static void Main(string[] args)
        {
            Ui.Answer(() =>
            {
                FormMain form = new FormMain();
                form.Show();
                Application.DoEvents();
                typeof(Probes).GetMethod(Environment.GetEnvironmentVariable("ZALLAZA_PROBE"), BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { form });
            }, Enumerable.Repeat<Action<Form>>(f =>
            {
                Console.WriteLine("MESSAGE=" + Ui.MessageText(f));
                f.DialogResult = DialogResult.Yes;
            }, 10).ToArray());
        }

        static void Start(FormMain form)
        {
            Console.WriteLine("Title=" + form.Text);
            foreach (string name in new[] { "cbNumber", "cbHeadline", "cbStationId", "nudRetries" })
                Console.WriteLine(name + "=" + Ui.Get<Control>(form, name).Text);
            Console.WriteLine("dtDate=" + Ui.Get<DateTimePicker>(form, "dtDate").Value.ToString("yyyyMMdd"));
            Console.WriteLine("dtTime=" + Ui.Get<DateTimePicker>(form, "dtTime").Value.ToString("HHmm"));
            foreach (string name in new[] { "Destination", "Headline", "StationID" })
                Console.WriteLine(name + "=" + string.Join("|", Ui.Get<BindingList<string>>(form, name)));
        }

        /// <summary>"Fax senden" with a number, a subject and every attachment checked.</summary>
        static void Send(FormMain form)
        {
            Ui.Get<Control>(form, "cbNumber").Text = "0911 4711-99; Müller GmbH";
            Ui.Get<Control>(form, "tbSubject").Text = "Rechnung 42";
            Ui.Click(form, "cbAnlagAllChecked_Click");
            Ui.Click(form, "btnFaxSend_Click");
            Console.WriteLine("NOT SENT: " + string.Join(" / ", Ui.Get<ListBox>(form, "lbError").Items.Cast<object>()));
        }

        /// <summary>"Vorschau" on the attachments tab with every attachment checked.</summary>
        static void Preview(FormMain form)
        {
            Ui.Click(form, "cbAnlagAllChecked_Click");
            Ui.Click(form, "btnPreviewArchiv_Click");
            Console.WriteLine("Errors=" + string.Join(" / ", Ui.Get<ListBox>(form, "lbError").Items.Cast<object>()));
        }

        /// <summary>
        /// Recording on ("Hinzufügen"), then the printer's start with the printout. Mono's named events don't
        /// cross processes, so that start (AnalyzeJob, as Program calls it) runs in an AppDomain of this process.
        /// </summary>
        static void Archive(FormMain form)
        {
            Ui.Click(form, "btnRecordAnlagen_Click");
            Console.WriteLine("Recording=" + DragDropPrint.isArchivePrintActive());
            Thread.Sleep(500);
            AppDomain.CreateDomain("Drucker").DoCallBack(PrinterStart);
            for (int i = 0; i < 60; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Console.WriteLine("List=" + string.Join("|", Ui.Get<CheckedListBox>(form, "cbAnlagen").Items.Cast<ClassSFFArchiv>().Select(a => a.ArchivName)));
            Ui.Click(form, "btnRecordAnlagen_Click");
            Console.WriteLine("Recording=" + DragDropPrint.isArchivePrintActive());
        }

        static void PrinterStart()
        {
            Console.WriteLine("Archived=" + AnalyzeJob.ArchivePrintJob());
        }
    }
}
