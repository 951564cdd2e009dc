/*
 * xUnit tests of the setup assistant. They fill its fields through Fill, click OK, and judge the
 * result by the strings in seen, the DialogResult, the main form's fields, or the output, fax file
 * and exit code of a run.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ZallaZa.Tests
{
    public class AssistentTests
    {
        /// <summary>
        /// Sets the Text of the four assistant text boxes named here. Both the main-form test and
        /// the theory rely on these control names.
        /// </summary>
        static void Fill(Form assistent, string header, string email, string user, string password)
        {
            Ui.Get<TextBox>(assistent, "tb_FaxHeader").Text = header;
            Ui.Get<TextBox>(assistent, "tb_EmailAddress").Text = email;
            Ui.Get<TextBox>(assistent, "tb_Benutzer").Text = user;
            Ui.Get<TextBox>(assistent, "tb_Password").Text = password;
        }

        /// <summary>Nothing set up: the assistant comes up after the start, OK fills the main form.</summary>
        [Fact]
        public void AssistantAfterFirstStartFillsTheMainForm()
        {
            Ui.Install();
            FormMain form = new FormMain();
            form.ParamSFFFile = Ui.TempFax();

            List<string> seen = Ui.Answer(() => { form.Show(); Application.DoEvents(); }, f =>
            {
                Fill(f, "Kanzlei Neu", "neu@example.com", "neu", "pw");
                Ui.Click(f, "btn_OK_Click");
            });

            // Exactly one entry, the assistant's title, may appear; any further string fails the
            // test.
            Assert.Equal(new[] { "ZallaZa -Einrichtungs-Assistent" }, seen);
            Assert.Equal("Kanzlei Neu", Ui.Get<Control>(form, "cbHeadline").Text);
            Assert.Equal("Kanzlei Neu", Ui.Get<BindingList<string>>(form, "Headline")[0]);
            Assert.Equal("neu@example.com", Ui.Get<Control>(form, "cbEmail").Text);
            // The assistant's user and password arrive in the main form under other names,
            // tbIdentification and tbPIN.
            Assert.Equal("neu", Ui.Get<TextBox>(form, "tbIdentification").Text);
            Assert.Equal("pw", Ui.Get<TextBox>(form, "tbPIN").Text);
            form.Hide();
        }

        /// <summary>The assistant's checks (DATEV mode): required fields, a header of blanks, the e-mail format.</summary>
        [Theory]
        [InlineData("Kopf", "a@example.com", "", "pw", "Bitte füllen Sie alle Pflichtfelder")]
        [InlineData("   ", "a@example.com", "user", "pw", "Bitte füllen Sie alle Pflichtfelder")]
        [InlineData("Kopf", "a(at)example", "user", "pw", "Die E-Mail-Adresse \"a(at)example\" ist ungültig")]
        [InlineData("Kopf", "a@example.com", "user", "pw", null)]
        public void AssistantChecksRequiredFieldsAndEmail(string header, string email, string user, string password, string message)
        {
            FormAssistent assistent = new FormAssistent();
            assistent.DatevUmfeld = true;
            Fill(assistent, header, email, user, password);

            List<string> seen = Ui.Answer(() => Ui.Click(assistent, "btn_OK_Click"), Ui.Press(DialogResult.OK));

            // e.g. row 1 (empty user) and row 2 (header of three blanks) expect the
            // required-fields text; row 4 expects no string at all and DialogResult OK.
            if (message == null)
            {
                Assert.Empty(seen);
                Assert.Equal(DialogResult.OK, assistent.DialogResult);
            }
            else
            {
                // Assert.Single also fails when a second string follows the expected one.
                Assert.StartsWith(message, Assert.Single(seen));
                Assert.NotEqual(DialogResult.OK, assistent.DialogResult);
            }
        }

        /// <summary>The e-mail check with a display name: the address decides, a blank in it is refused.</summary>
        [Fact]
        public void MailCheckTakesADisplayNameAndRefusesBlanks()
        {
            ClassTECheck check = new ClassTECheck();
            Assert.True(check.CheckMailAddress("test@example.com", "Kanzlei Test"));
            // A blank in the address counts as refusal by throwing ArgumentException, not by
            // returning false.
            Assert.Throws<System.ArgumentException>(() => check.CheckMailAddress("te st@example.com", "Kanzlei Test"));
        }

        /// <summary>
        /// Passes only if the run's output contains the assistant's MESSAGE entry and no Title=
        /// entry, the given fax file no longer exists, and the exit code is 0.
        /// </summary>
        [Fact]
        public void AssistantCancelDeletesTheFaxAndExits()
        {
            Ui.Install();
            string fax = Ui.TempFax();

            string output = Ui.Probe("Start", fax, out int exitCode);

            Assert.Contains("MESSAGE=ZallaZa -Einrichtungs-Assistent", output);
            Assert.DoesNotContain("Title=", output);
            Assert.False(File.Exists(fax));
            Assert.Equal(0, exitCode);
        }
    }
}
