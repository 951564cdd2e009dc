using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZallaZa.Tests
{
    public class DatevTests
    {
        /// <summary>
        /// Messages are pumped for up to 100 × 50 ms, about 5 s, while the contacts load. It
        /// returns even if the grid is still empty.
        /// </summary>
        static FormDatevSDDsearch Loaded(FormDatevSDDsearch search)
        {
            search.Show();
            // the contacts load in the background
            for (int i = 0; i < 100 && Rows(search).Count == 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return search;
        }

        /// <summary>
        /// The first cell of each row holds the contact's name.
        /// </summary>
        static List<string> Rows(FormDatevSDDsearch search)
        {
            return Ui.Get<DataGridView>(search, "dgv_DatevAdressaten").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
        }

        /// <summary>
        /// The selection is cleared first so that only the named row is selected. First throws if
        /// no row has that name.
        /// </summary>
        static void Select(FormDatevSDDsearch search, string name)
        {
            DataGridView grid = Ui.Get<DataGridView>(search, "dgv_DatevAdressaten");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Selected = true;
        }

        /// <summary>"Datev-Stammdaten" from FormMain, pick a contact: its fax number and name go to number and subject.</summary>
        [Theory]
        // "+49 89 123456" without blanks: MakeCanonic gives the international form
        [InlineData("Meier, Anna", "004989123456; Meier, Anna", "Meier, Anna")]
        // a number with a note: only the part before ';' is converted, the note and the name follow it
        [InlineData("Müller Maschinenbau GmbH", "0049911471199;(Zentrale) Müller Maschinenbau GmbH", "(Zentrale) Müller Maschinenbau GmbH")]
        public void MasterDataPickFillsNumberAndSubject(string contact, string number, string subject)
        {
            Ui.Install();
            Ui.SetUser();
            FormMain form = new FormMain();
            // Country 49 with prefix 00 turns "+49 89 123456" into 004989123456.
            Ui.Get<TextBox>(form, "tbInternational").Text = "49";
            Ui.Get<TextBox>(form, "tbPrefixInternational").Text = "00";

            List<string> seen = Ui.Answer(() => Ui.Click(form, "btnDatevSDD_Click"), f =>
            {
                FormDatevSDDsearch search = Loaded((FormDatevSDDsearch)f);
                Select(search, contact);
                Ui.Click(search, "btnOK_Click");
            });

            Assert.Single(seen);
            Assert.Equal(number, Ui.Get<Control>(form, "cbNumber").Text);
            // the send checks the part before ';'
            Assert.True((bool)Ui.Call(form, "Check_Number", number.Split(';')[0]));
            Assert.Equal(subject, Ui.Get<Control>(form, "tbSubject").Text);
        }

        [Fact]
        public void MasterDataSearchByPrefixContainsAndActive()
        {
            FormDatevSDDsearch search = Loaded(new FormDatevSDDsearch());
            TextBox text = Ui.Get<TextBox>(search, "tbSearch");

            // By default only active contacts are shown, sorted by name. "Alt und Partner" appears
            // only after chkOnlyActive is cleared.
            Assert.Equal(new[] { "Hausmeier Service KG", "Meier, Anna", "Müller Maschinenbau GmbH" }, Rows(search));
            // Plain text matches the start of the name case-insensitively, so "mei" finds Meier
            // but not Hausmeier.
            text.Text = "mei";
            Assert.Equal(new[] { "Meier, Anna" }, Rows(search));
            // One letter after '*' is too short, so the previous result stays.
            text.Text = "*m";   // too short for contains: the list stays
            Assert.Equal(new[] { "Meier, Anna" }, Rows(search));
            text.Text = "*mei";
            Assert.Equal(new[] { "Hausmeier Service KG", "Meier, Anna" }, Rows(search));
            text.Text = "";
            Ui.Get<CheckBox>(search, "chkOnlyActive").Checked = false;
            Assert.Equal(new[] { "Alt und Partner", "Hausmeier Service KG", "Meier, Anna", "Müller Maschinenbau GmbH" }, Rows(search));
        }

        [Fact]
        public void MasterDataContactFaxNumbersAndOneWithout()
        {
            FormDatevSDDsearch search = Loaded(new FormDatevSDDsearch());

            Select(search, "Müller Maschinenbau GmbH");
            // A note after ';' stays with its number in the list.
            Assert.Equal(new[] { "+49 911 471199; (Zentrale)", "+49 911 471198" }, Ui.Get<ListBox>(search, "lbDatevFaxnummern").Items.Cast<string>());
            Select(search, "Hausmeier Service KG");
            Assert.Empty(Ui.Get<ListBox>(search, "lbDatevFaxnummern").Items);

            List<string> seen = Ui.Answer(() => Ui.Click(search, "btnOK_Click"), Ui.Press(DialogResult.OK));
            Assert.Equal("Bei diesem Adressaten ist keine Fax-Nummer hinterlegt!", Assert.Single(seen));
            // Pressing OK on a contact without a fax number shows a message and leaves the search
            // open.
            Assert.True(search.Visible);
        }

        /// <summary>
        /// The static callback is pointed at this form's InstituteGetFaxNumberFinished before the
        /// click, otherwise the picked number would not reach this form.
        /// </summary>
        static MenuItem InstituteMenu(FormMain form, string type)
        {
            // "Datev-Institute" shows the menu of types; a type is chosen from it
            ContextMenu menu = (ContextMenu)Ui.Call(typeof(InstituteBrowsing), "GetMenuInstitute");
            Ui.Set(typeof(InstituteBrowsing), "s_callbackFaxnumber", Delegate.CreateDelegate(typeof(Action<string, string>), form, "InstituteGetFaxNumberFinished"));
            return menu.MenuItems.Cast<MenuItem>().First(m => m.Text == type);
        }

        /// <summary>An institution type chosen; its standard fax number and name go to number and subject.</summary>
        [Fact]
        public void InstitutePickFillsNumberAndSubject()
        {
            Ui.Install();
            Ui.SetUser();
            FormMain form = new FormMain();

            InstituteMenu(form, "Finanzaemter").PerformClick();

            Assert.Equal("0911 3998-2999; Finanzamt Nürnberg-Nord Veranlagung", Ui.Get<Control>(form, "cbNumber").Text);
            Assert.Equal("Finanzamt Nürnberg-Nord Veranlagung", Ui.Get<Control>(form, "tbSubject").Text);
        }

        [Fact]
        public void InstituteWithoutCommunicationIsReported()
        {
            Ui.Install();
            Ui.SetUser();
            FormMain form = new FormMain();

            List<string> seen = Ui.Answer(() => InstituteMenu(form, "Gemeinden").PerformClick(), Ui.Press(DialogResult.OK));

            // "Gemeinden" has no fax connection. A message starting with "Für" is shown and the
            // number stays empty.
            Assert.StartsWith("Für", Assert.Single(seen));
            Assert.Equal("", Ui.Get<Control>(form, "cbNumber").Text);
        }

        [Fact]
        public void DatevRegisteredShowsBothButtons()
        {
            Ui.Install();
            Ui.SetUser();
            // The same HKLM key the installer writes for --datev. Its presence alone makes both
            // buttons visible.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DATEVeG\Components\K0005003\Versions\1.0\AdditionalInfos\ConfigDB\PlugIns\Datev.Sdd.Data.ClientPlugIn").Close();
            FormMain form = new FormMain();
            form.Show();

            Assert.True(Ui.Get<Button>(form, "btnDatevSDD").Visible);
            Assert.True(Ui.Get<Button>(form, "btnDatevIDD").Visible);
            form.Hide();
        }

        /// <summary>DATEV mode: the title, "IxmeZa-" labels and no station id in the main form and the assistant.</summary>
        [Fact]
        public void DatevModeLabelsAndHiddenFields()
        {
            // datev: 1 is the registry value for DATEV mode.
            Ui.Install(datev: 1);
            Ui.SetUser();
            FormMain form = new FormMain();
            Assert.Equal(Resource.IDS_TITLE, form.Text);
            Assert.Equal("IxmeZa-Benutzername", Ui.Get<Label>(form, "labelBenutzerName").Text);
            // Visible reads false until the form itself is shown, so the field checks follow Show.
            form.Show();
            Assert.True(Ui.Get<ComboBox>(form, "cbNumber").Visible);
            Assert.False(Ui.Get<ComboBox>(form, "cbStationId").Visible);
            form.Hide();

            FormAssistent assistent = new FormAssistent();
            assistent.DatevUmfeld = true;
            assistent.Show();
            Assert.Equal("IxmeZa-Benutzername *", Ui.Get<Label>(assistent, "lbl_Benutzer").Text);
            Assert.True(Ui.Get<TextBox>(assistent, "tb_FaxHeader").Visible);
            Assert.False(Ui.Get<TextBox>(assistent, "tb_FaxstationAddress").Visible);
            assistent.Hide();
        }

        /// <summary>The "Outlook-Rufnummern-Filter" rules that a picked number goes through (local country 49, prefix 00).</summary>
        [Theory]
        [InlineData("+49 911 4711-99", true, true, true, true, "0911471199")]
        [InlineData("+49 911 4711-99", true, true, true, false, "0911 4711-99")]
        [InlineData("+43 1 234567", true, true, true, true, "00431234567")]
        [InlineData("+49 (0911) 4711", true, true, false, true, "09114711")]
        [InlineData("+49 (0911) 4711", false, true, false, true, "00499114711")]
        [InlineData("+49 (0911) 4711", false, false, false, true, "004909114711")]
        [InlineData("0911/4711-99", true, true, true, true, "0911471199")]
        [InlineData("+49 911 4711-99", false, false, false, false, "+49 911 4711-99")]
        public void NumberConversionRules(string number, bool removeInternational, bool removeZero, bool insertZero, bool makeCanonic, string expected)
        {
            Ui.Install();
            Ui.SetUser();
            FormMain form = new FormMain();
            // Local country 49: only +49 loses its country code. +43 keeps it, with '+' turned
            // into prefix 00.
            Ui.Set(form, "LocalInternational", "49");
            Ui.Set(form, "InternationalPrefix", "00");
            Ui.Set(form, "RemoveInternational", removeInternational);
            Ui.Set(form, "RemoveZero", removeZero);
            Ui.Set(form, "InsertZero", insertZero);
            Ui.Set(form, "MakeCanonic", makeCanonic);

            // Example: "+49 911 4711-99" with all rules on drops +49, inserts 0 and strips blanks
            // and dashes, giving 0911471199. Without MakeCanonic it gives "0911 4711-99".
            Assert.Equal(expected, Ui.Call(form, "ConvertNumber", number));
        }
    }
}
