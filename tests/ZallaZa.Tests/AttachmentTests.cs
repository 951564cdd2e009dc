using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ZallaZa.Tests
{
    public class AttachmentTests
    {
        static CheckedListBox List(FormMain form)
        {
            return Ui.Get<CheckedListBox>(form, "cbAnlagen");
        }

        static List<string> Names(FormMain form)
        {
            return List(form).Items.Cast<ClassSFFArchiv>().Select(a => a.ArchivName).ToList();
        }

        /// <summary>
        /// Answers the naming dialog: enters the name, then presses OK.
        /// </summary>
        static Action<Form> Name(string name)
        {
            return f =>
            {
                Ui.Get<TextBox>(f, "tb_ArchivName").Text = name;
                Ui.Click(f, "btn_OK_Click");
            };
        }

        /// <summary>
        /// SetUser comes before FormMain so the user's settings exist when the form reads them.
        /// Each form gets its own temporary fax.
        /// </summary>
        static FormMain NewForm(string faxName)
        {
            Ui.SetUser();
            FormMain form = new FormMain();
            form.ParamSFFFile = Ui.TempFax(faxName);
            return form;
        }

        /// <summary>
        /// The attachment names kept under HKCU. They are sorted because the registry order is not
        /// compared.
        /// </summary>
        static string[] Archived()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\NORNEFEN\ZallaZa\Archive");
            return key.GetValueNames().OrderBy(n => n).ToArray();
        }

        /// <summary>The fax kept as attachment under a chosen name; the same name refused; renamed.</summary>
        [Fact]
        public void SaveAsAttachmentRefusesTheSameNameAndRenames()
        {
            Ui.Install();
            FormMain form = NewForm("Fax_Eins");
            // The file is stored under the fax's own name (Fax_Eins.sff), not the chosen
            // "Vertrag". Afterwards the save button is disabled.
            List<string> seen = Ui.Answer(() => Ui.Click(form, "btnSaveAsAnlage_Click"), Name("Vertrag"));
            Assert.Equal(new[] { "Als Anlage speichern unter" }, seen);
            Assert.True(File.Exists(Ui.ArchivPath + "Fax_Eins.sff"));
            Assert.False(Ui.Get<Button>(form, "buttonAnlangeSpeichern").Enabled);

            FormMain second = NewForm("Fax_Zwei");
            // The handlers answer the dialogs in order: the name, the message box about the taken
            // name, then a second name. seen[1] is that message.
            seen = Ui.Answer(() => Ui.Click(second, "btnSaveAsAnlage_Click"), Name("Vertrag"), Ui.Press(DialogResult.OK), Name("Vollmacht"));
            Assert.Equal("Anlage existiert bereits, bitte anderen Namen verwenden!", seen[1]);
            Assert.Equal(new[] { "Vertrag", "Vollmacht" }, Names(second).OrderBy(n => n));

            // Renaming goes through btnBearbeiten and must change the registry names as well.
            List(second).SelectedIndex = Names(second).IndexOf("Vertrag");
            Ui.Answer(() => Ui.Click(second, "btnBearbeiten_Click"), Name("Mietvertrag"));
            Assert.Equal(new[] { "Mietvertrag", "Vollmacht" }, Names(second).OrderBy(n => n));
            Assert.Equal(new[] { "Mietvertrag", "Vollmacht" }, Archived());
            // after a restart
            Assert.Equal(new[] { "Mietvertrag", "Vollmacht" }, Names(new FormMain()).OrderBy(n => n));
        }

        /// <summary>SFF files put into the archive folder by hand, listed at the next start.</summary>
        static FormMain WithArchive(params string[] names)
        {
            Ui.Install();
            Directory.CreateDirectory(Ui.ArchivPath);
            foreach (string name in names)
                File.Copy(Path.Combine(Ui.Root, "samples", "fax.sff"), Ui.ArchivPath + name + ".sff");
            return NewForm("Fax_A");
        }

        [Fact]
        public void MoveDeleteAndCheckAll()
        {
            FormMain form = WithArchive("A1", "A2", "A3", "A4");
            List<string> order = Names(form);
            CheckedListBox list = List(form);
            Assert.Equal(4, order.Count);

            // The moved item carries its check and the selection with it: up from 2 to 1, then
            // down twice to 3.
            list.SetItemChecked(2, true);
            list.SelectedIndex = 2;
            Ui.Click(form, "btnUp_Click");
            Assert.Equal(new[] { order[0], order[2], order[1], order[3] }, Names(form));
            Assert.Equal(new[] { 1 }, list.CheckedIndices.Cast<int>());
            Assert.Equal(1, list.SelectedIndex);
            Ui.Click(form, "btnDown_Click");
            Ui.Click(form, "btnDown_Click");
            Assert.Equal(new[] { order[0], order[1], order[3], order[2] }, Names(form));
            Assert.Equal(new[] { 3 }, list.CheckedIndices.Cast<int>());

            // "Löschen" of the checked ones after the question: No keeps them, Yes deletes them
            Ui.Answer(() => Ui.Click(form, "btnAnlagenLoeschen_Click"), Ui.Press(DialogResult.No));
            Assert.Equal(4, Names(form).Count);
            Ui.Answer(() => Ui.Click(form, "btnAnlagenLoeschen_Click"), Ui.Press(DialogResult.Yes));
            Assert.Equal(new[] { order[0], order[1], order[3] }, Names(form));
            // "Löschen" of one from the context menu
            list.SelectedIndex = 0;
            Ui.Click(form, "cbAnlagErase_Click");
            Assert.Equal(new[] { order[1], order[3] }, Names(form));
            // Each deletion removes both the file and its registry value, so two remain of each.
            Assert.Equal(2, Directory.GetFiles(Ui.ArchivPath).Length);
            Assert.Equal(2, Archived().Length);

            Ui.Click(form, "cbAnlagAllChecked_Click");
            Assert.Equal(2, list.CheckedItems.Count);
        }

        /// <summary>
        /// Refresh: files missing on disk leave the list, new files in the folder join it checked, the others keep
        /// their check. (Mono's registry does not keep the order of values, so the order is not compared here.)
        /// </summary>
        [Fact]
        public void RefreshDropsMissingAddsNewAndKeepsChecks()
        {
            FormMain form = WithArchive("B1", "B2", "B3");
            CheckedListBox list = List(form);
            list.SetItemChecked(Names(form).IndexOf("Anlage (B1)"), true);

            File.Delete(Ui.ArchivPath + "B2.sff");
            File.Copy(Path.Combine(Ui.Root, "samples", "fax.sff"), Ui.ArchivPath + "Hand.sff");
            // B2 is gone from disk and Hand.sff is new. B1 keeps its check and Hand joins checked,
            // which is why two items are checked.
            Ui.Click(form, "btnAnlagenAktuallisieren_Click");

            Assert.Equal(new[] { "Anlage (B1)", "Anlage (B3)", "Anlage (Hand)" }, Names(form).OrderBy(n => n));
            Assert.Equal(new[] { "Anlage (B1)", "Anlage (Hand)" }, list.CheckedItems.Cast<ClassSFFArchiv>().Select(a => a.ArchivName).OrderBy(n => n));
            Assert.Equal(3, Archived().Length);
        }

        /// <summary>"Vorschau" starts Faxviewer.exe from the program's folder with the fax and the checked attachments.</summary>
        [Fact]
        public void PreviewStartsFaxviewerWithFaxAndCheckedAttachments()
        {
            Ui.Install();
            Ui.SetUser();
            Directory.CreateDirectory(Ui.ArchivPath);
            File.Copy(Path.Combine(Ui.Root, "samples", "fax.sff"), Ui.ArchivPath + "Anhang.sff");
            string fax = Ui.TempFax("Fax_Vorschau");

            string output = Ui.Probe("Preview", fax, out int exitCode);

            // An empty "Errors=" line means the preview started without an error.
            Assert.Contains("Errors=\n", output);
            string viewer = null;
            // The viewer starts in its own process. /proc is polled up to 50 times at 100 ms,
            // about 5 s.
            for (int i = 0; i < 50 && viewer == null; i++)
            {
                viewer = Directory.GetDirectories("/proc").Select(d => Path.Combine(d, "cmdline")).Where(File.Exists)
                    .Select(c => { try { return File.ReadAllText(c).Replace('\0', ' '); } catch (IOException) { return ""; } })
                    .FirstOrDefault(c => c.Contains("Faxviewer.exe") && c.Contains("Fax_Vorschau.sff"));
                Thread.Sleep(100);
            }
            // The viewer is killed before the asserts, so a failing assert does not leave it
            // running.
            Process.Start("pkill", "-f Fax_Vorschau.sff").WaitForExit();
            Assert.NotNull(viewer);
            Assert.Contains("Anhang.sff", viewer);
        }

        /// <summary>While recording, the printer's start with a printout puts it into the archive instead of the dialog.</summary>
        [Fact]
        public void PrintoutWhileRecordingGoesIntoTheArchive()
        {
            Ui.Install();
            Ui.SetUser();
            string fax = Ui.TempFax("Ausdruck_1");

            string output = Ui.Probe("Archive", fax, out int exitCode);

            // The order matters: recording is on while the printout is archived and off
            // afterwards.
            Assert.Contains("Recording=True\nArchived=True\n", output);
            Assert.Contains("List=Anlage (Ausdruck_1)\n", output);
            Assert.Contains("\nRecording=False\n", output);
            Assert.True(File.Exists(Ui.ArchivPath + "Ausdruck_1.sff"));
            Assert.False(File.Exists(fax));
        }

        [Fact]
        public void StartWithoutRecordingOpensTheDialog()
        {
            // With no recording started, both report false, so the printer's start opens the
            // dialog.
            Assert.False(DragDropPrint.isArchivePrintActive());
            Assert.False(AnalyzeJob.ArchivePrintJob());
        }
    }
}
