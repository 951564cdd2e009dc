/*
 * Tests FormMain's sending path against a local FaxServer: the fields of each received job, the
 * switch to the alternative server, the error list, and the checks made before sending. Each test
 * calls Ui.Install and Ui.SetUser first and then sets further values, because FormMain reads these
 * settings when it is created or when the process starts. Some tests drive a form in this process
 * through reflection; the end-to-end ones start a separate process and inspect its output, exit
 * code and leftover files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZallaZa.Tests
{
    public class SendTests
    {
        /// <summary>
        /// Builds a form in this process without showing it, setting ParamSFFFile directly in place
        /// of the fax file a command line would name.
        /// </summary>
        static FormMain NewForm(string fax)
        {
            FormMain form = new FormMain();
            form.ParamSFFFile = fax;
            return form;
        }

        /// <summary>An attachment in the archive, as "Als Anlage speichern" leaves it.</summary>
        static void AddAttachment(string name)
        {
            Directory.CreateDirectory(Ui.ArchivPath);
            string file = Path.Combine(Ui.ArchivPath, name + ".sff");
            File.Copy(Path.Combine(Ui.Root, "samples", "fax.sff"), file, true);
            // Registers the copy under the current user's Archive key as a value named "Anlage "
            // plus the name, holding the copy's full path.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\NORNEFEN\ZallaZa\Archive");
            key.SetValue("Anlage " + name, file);
            key.Close();
        }

        /// <summary>"Fax senden" uploads fax, checked attachments and fields, saves, deletes the fax and exits.</summary>
        [Fact]
        public void SendUploadsFaxWithAttachmentsAndExits()
        {
            using (FaxServer server = new FaxServer())
            {
                Ui.Install(server.Url);
                Ui.SetUser();
                AddAttachment("Lageplan");
                AddAttachment("Vollmacht");
                string fax = Ui.TempFax();
                // "Webseite nach Versand aufrufen"
                string marker = fax + ".web";
                // The marker path becomes the web URL, so the later File.Exists check shows that
                // the page was opened after sending; WebInterface 2 selects that after-sending
                // mode.
                Ui.SetValue("WebURL", Ui.OpenScript(marker));
                Ui.SetValue("WebInterface", 2);

                // Runs the Send probe in its own process, which types the number and subject,
                // checks every attachment and clicks send, answering every message box Yes.
                string output = Ui.Probe("Send", fax, out int exitCode);

                // Exactly one upload must arrive, and its Number is only the part of cbNumber's
                // text before the semicolon.
                Dictionary<string, string> job = Assert.Single(server.Received());
                Assert.Equal("0911 4711-99", job["Number"]);
                Assert.Equal("Rechnung 42", job["Subject"]);
                Assert.Equal("test@example.com", job["Email"]);
                Assert.Equal("Kanzlei Test", job["Headline"]);
                Assert.Equal("tester", job["Identification"]);
                Assert.Equal("geheim", job["Password"]);
                Assert.Equal(Environment.UserName, job["User"]);
                // No date or time was set, so the job is not deferred and the field is empty.
                Assert.Equal("", job["Deferred"]);
                // The fax comes first with a 0_ prefix, followed by the checked attachments.
                Assert.StartsWith("0_Fax_Test.sff,", job["files"]);
                Assert.Contains("_Lageplan.sff", job["files"]);
                Assert.Contains("_Vollmacht.sff", job["files"]);
                // size is the total for fax and attachments; both attachments are copies of the
                // sample and the fax has the same length, so a 20000-byte sample gives "60000".
                Assert.Equal((3 * new FileInfo(Path.Combine(Ui.Root, "samples", "fax.sff")).Length).ToString(), job["size"]);
                // the question about the used attachments, answered Yes: they are deleted
                Assert.Contains("MESSAGE=Das Fax an 0911 4711-99 wurde versendet.", output);
                // Answering Yes to the question about used attachments removes their files from
                // the archive directory.
                Assert.Empty(Directory.GetFiles(Ui.ArchivPath));
                Assert.Equal(0, exitCode);
                Assert.False(File.Exists(fax));
                Assert.True(File.Exists(marker));
                // The number history keeps the full text as typed, including the name after the
                // semicolon, at its top.
                Assert.Equal("0911 4711-99; Müller GmbH", ((string[])Ui.UserValue("DialedNums"))[0]);
            }
        }

        /// <summary>With /N: and a configured server, user and password the fax goes out at start.</summary>
        [Fact]
        public void StartWithNumberSendsAtOnceAndExits()
        {
            using (FaxServer server = new FaxServer())
            {
                Ui.Install(server.Url);
                Ui.SetUser();
                string fax = Ui.TempFax();

                // Starts the real ZallaZa.exe rather than the probe, in the fax's directory and
                // with the fax's bare file name.
                Ui.Run(Path.GetDirectoryName(fax), new Dictionary<string, string>(), out int exitCode,
                    "mono", Path.Combine(Ui.Root, "bin", "ZallaZa.exe"), Path.GetFileName(fax), "/N:0911-4711", "/H:Automatisch", "/R:7");

                Dictionary<string, string> job = Assert.Single(server.Received());
                Assert.Equal("0911-4711", job["Number"]);
                Assert.Equal("Automatisch", job["Headline"]);
                Assert.Equal("7", job["Retries"]);
                Assert.Equal("0_Fax_Test.sff", job["files"]);
                Assert.Equal(0, exitCode);
                Assert.False(File.Exists(fax));
            }
        }

        /// <summary>
        /// Ui.Install gets no URL here, so only the alternative server setting points at the test
        /// server; FaxSend returns 1 once a server has taken the job.
        /// </summary>
        [Fact]
        public void SendGoesToTheAlternativeServerWhenTheFirstFails()
        {
            using (FaxServer server = new FaxServer())
            {
                Ui.Install();
                Ui.SetUser();
                Ui.SetValue("AltHTTPServer", server.Url);
                FormMain form = NewForm(Ui.TempFax());
                Ui.Get<Control>(form, "cbNumber").Text = "0911-4711";

                Assert.Equal(1, Ui.Call(form, "FaxSend"));
                Assert.Equal("0911-4711", Assert.Single(server.Received())["Number"]);
            }
        }

        [Fact]
        public void SendWithBothServersDownListsTheErrors()
        {
            // Both servers point at loopback ports 1 and 2, so both uploads fail; FaxSend then
            // returns 0 and lbError names each server with its URL.
            Ui.Install("http://127.0.0.1:1/fax");
            Ui.SetUser();
            Ui.SetValue("AltHTTPServer", "http://127.0.0.1:2/fax");
            FormMain form = NewForm(Ui.TempFax());
            Ui.Get<Control>(form, "cbNumber").Text = "0911-4711";

            Assert.Equal(0, Ui.Call(form, "FaxSend"));
            string errors = string.Join("\n", Ui.Get<ListBox>(form, "lbError").Items.Cast<object>());
            Assert.Contains("Fax-Server: (http://127.0.0.1:1/fax)", errors);
            Assert.Contains("Alt. Fax-Server: (http://127.0.0.1:2/fax)", errors);
        }

        /// <summary>A checked attachment whose file is gone: the upload fails, says why and sends nothing.</summary>
        [Fact]
        public void SendWithAMissingAttachmentFailsAndSendsNothing()
        {
            using (FaxServer server = new FaxServer())
            {
                Ui.Install(server.Url);
                Ui.SetUser();
                AddAttachment("Lageplan");
                FormMain form = NewForm(Ui.TempFax());
                Ui.Get<Control>(form, "cbNumber").Text = "0911-4711";
                Ui.Click(form, "cbAnlagAllChecked_Click");
                // The file is deleted after the attachments are checked, so the list still holds
                // an entry whose file is gone when FaxSend builds the upload.
                File.Delete(Path.Combine(Ui.ArchivPath, "Lageplan.sff"));

                Assert.Equal(0, Ui.Call(form, "FaxSend"));
                Assert.Empty(server.Received());
                string errors = string.Join("\n", Ui.Get<ListBox>(form, "lbError").Items.Cast<object>());
                Assert.Contains("Fax-Server: (" + server.Url + ")", errors);
                Assert.Contains("Lageplan.sff", errors);
            }
        }

        /// <summary>The checks before sending, each with its message; nothing is sent.</summary>
        [Theory]
        [InlineData("", "0911-4711", "test@example.com", "DVN487012")]
        [InlineData("Kopf", "", "test@example.com", "DVN487010")]
        [InlineData("Kopf", "0911-HALLO", "test@example.com", "DVN487011")]
        [InlineData("Kopf", "0911-4711", "test(at)example", "DVN487001")]
        public void SendChecksHeadlineNumberAndEmail(string headline, string number, string email, string message)
        {
            // Each row breaks one check (empty headline, empty number, a number with letters, an
            // email without @), and the last argument names the Resource string expected in the
            // message box.
            Ui.Install();
            Ui.SetUser();
            FormMain form = NewForm(Ui.TempFax());
            Ui.Get<Control>(form, "cbHeadline").Text = headline;
            Ui.Get<Control>(form, "cbNumber").Text = number;
            Ui.Get<Control>(form, "cbEmail").Text = email;

            // Assert.Single below requires exactly one message box, answered OK here.
            List<string> seen = Ui.Answer(() => Ui.Click(form, "btnFaxSend_Click"), Ui.Press(DialogResult.OK));

            string text = (string)typeof(Resource).GetProperty(message, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            // Only the text before the first '{' is compared because the resource may be a format
            // string filled in at run time; for "Fax {0}" the expected start is "Fax ".
            Assert.StartsWith(text.Substring(0, text.IndexOf('{') < 0 ? text.Length : text.IndexOf('{')), Assert.Single(seen));
            // An empty error list shows that no upload was attempted.
            Assert.Empty(Ui.Get<ListBox>(form, "lbError").Items);
        }
    }
}
