/*
 * Checks that FormMain's settings survive a save and a new form, that the stored password is not
 * plain text, that each history-clear button asks before emptying its list, and that the immediate
 * web-page mode opens its URL when the form is shown.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ZallaZa.Tests
{
    public class SettingsTests
    {
        /// <summary>User and global settings saved to the registry and read back at the next start.</summary>
        [Fact]
        public void SettingsAndPasswordAreKeptAcrossARestart()
        {
            Ui.Install();
            Ui.SetUser();
            FormMain first = new FormMain();
            Ui.Get<TextBox>(first, "tbPIN").Text = "neu-geheim";
            Ui.Get<TextBox>(first, "tbAltFaxServer").Text = "http://127.0.0.1:9/alt";
            Ui.Get<CheckBox>(first, "cbInsertZero").Checked = false;
            Ui.Get<ComboBox>(first, "cbWebInterface").SelectedIndex = 2;
            Ui.Get<TextBox>(first, "tbWebURL").Text = "http://127.0.0.1/portal";
            Ui.Get<NumericUpDown>(first, "nudRetries").Value = 6;
            Ui.Call(first, "Save");

            // Save stores the PIN as bytes under PasswordB, and the plain password must not appear
            // in those bytes when they are read as UTF-8.
            byte[] stored = (byte[])Ui.UserValue("PasswordB");
            Assert.DoesNotContain("neu-geheim", Encoding.UTF8.GetString(stored));
            FormMain second = new FormMain();
            // A fresh form shows the PASSWORD_DUMMI placeholder instead of the stored password,
            // while Decrypt on the stored bytes gives the password back.
            Assert.Equal(Resource.PASSWORD_DUMMI, Ui.Get<TextBox>(second, "tbPIN").Text);
            Assert.Equal("neu-geheim", Ui.Call(second, "Decrypt", stored));
            Assert.Equal("http://127.0.0.1:9/alt", Ui.Get<TextBox>(second, "tbAltFaxServer").Text);
            Assert.False(Ui.Get<CheckBox>(second, "cbInsertZero").Checked);
            Assert.Equal(2, Ui.Get<ComboBox>(second, "cbWebInterface").SelectedIndex);
            Assert.Equal("http://127.0.0.1/portal", Ui.Get<TextBox>(second, "tbWebURL").Text);
            Assert.Equal(6, Ui.Get<NumericUpDown>(second, "nudRetries").Value);
            // the dummy is not taken for a new password
            Ui.Call(second, "Save");
            // xUnit compares the two arrays element by element, so saving the placeholder as a
            // password would change them.
            Assert.Equal(stored, (byte[])Ui.UserValue("PasswordB"));
        }

        [Fact]
        public void ClearButtonsEmptyTheirHistoryAfterTheQuestion()
        {
            Ui.Install();
            Ui.SetUser();
            // Headline and Email histories are not seeded here, so the NotEmpty check for them
            // relies on what Ui.SetUser stores.
            Ui.SetValue("DialedNums", new[] { "0911-1", "0911-2" });
            Ui.SetValue("StationIDs", new[] { "+49 911 1" });
            FormMain form = new FormMain();

            // Each pair is a clear button's handler and the form member that holds its history
            // list.
            foreach (var pair in new[] { ("cbNumberClear_Click", "Destination"), ("cbHeadlineClear_Click", "Headline"), ("cbStationIdClear_Click", "StationID"), ("cbEmailClear_Click", "Email") })
            {
                BindingList<string> history = Ui.Get<BindingList<string>>(form, pair.Item2);
                Assert.NotEmpty(history);
                // Cancel leaves the list as it was; only OK empties it, and exactly one question
                // must be shown.
                Ui.Answer(() => Ui.Click(form, pair.Item1), Ui.Press(DialogResult.Cancel));
                Assert.NotEmpty(history);
                string question = Ui.Answer(() => Ui.Click(form, pair.Item1), Ui.Press(DialogResult.OK)).Single();
                Assert.StartsWith("Soll die Liste", question);
                Assert.Empty(history);
            }
        }

        /// <summary>"Webseite sofort aufrufen": the page is opened when the dialog is shown.</summary>
        [Fact]
        public void WebPageOpensWhenTheDialogIsShown()
        {
            Ui.Install();
            Ui.SetUser();
            // A fresh Guid per run keeps a marker left by an earlier run from passing the test.
            string marker = Path.Combine(Path.GetTempPath(), "zallaza-tests", "web-" + System.Guid.NewGuid().ToString("N"));
            Ui.SetValue("WebURL", Ui.OpenScript(marker));
            Ui.SetValue("WebInterface", 1);
            FormMain form = new FormMain();

            form.Show();
            // Pumps messages up to 50 times at 50 ms each, about 2.5 seconds, and stops as soon as
            // the marker appears.
            for (int i = 0; i < 50 && !File.Exists(marker); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }

            Assert.True(File.Exists(marker));
            form.Hide();
        }
    }
}
