using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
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
    }
}
