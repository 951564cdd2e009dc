/*
 * A configuration dialog that exchanges its values through public fields. The caller sets the
 * fields, calls Config_To_Form to fill the controls, shows the dialog, and reads the fields back
 * once DialogResult is OK. Each OK click first copies the trimmed control text into the fields, so
 * the fields change even when validation then keeps the dialog open. DatevUmfeld, true by default,
 * decides both the layout at load time and whether OK validates the input.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ZallaZa
{
    public partial class FormAssistent : Form
    {
        public string faxheader;
        public string faxstation;
        public bool bWithEmailConfirm;
        public string emailasdress;
        public string username;
        public string password;
        public string nebenstelle;
        /// <summary>
        /// Load reads this only once, so it must be set before the form is shown. OK reads it again
        /// on every click.
        /// </summary>
        public bool DatevUmfeld = true;
        /// <summary>
        /// Passed as the topic id for every text box, so F1 in any of them opens the same help
        /// topic.
        /// </summary>
        string HelpContext = "7";
        public FormAssistent()
        {
            InitializeComponent();
            // The help file is expected in the directory of the executing assembly, under the
            // fixed name ZallaZa.chm.
            string strAssemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            string strDir = System.IO.Path.GetDirectoryName(strAssemblyLocation);
            string strHelpFile = System.IO.Path.Combine(strDir, "ZallaZa.chm");
            helpProvider1.HelpNamespace = strHelpFile;

            helpProvider1.SetHelpNavigator(tb_FaxHeader, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(tb_FaxHeader, HelpContext);

            helpProvider1.SetHelpNavigator(tb_FaxstationAddress, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(tb_FaxstationAddress, HelpContext);

            helpProvider1.SetHelpNavigator(tb_EmailAddress, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(tb_EmailAddress, HelpContext);

            helpProvider1.SetHelpNavigator(tb_Benutzer, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(tb_Benutzer, HelpContext);

            helpProvider1.SetHelpNavigator(tb_Password, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(tb_Password, HelpContext);

            helpProvider1.SetHelpNavigator(tb_Nebenstelle, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(tb_Nebenstelle, HelpContext);
        }
        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes. With
        /// bWithEmailConfirm false, no event fires and the email box keeps its default enabled
        /// state.
        /// </summary>
        public void Config_To_Form()
        {
            tb_FaxHeader.Text = faxheader;
            tb_FaxstationAddress.Text = faxstation;
            cb_WithEmailConfirm.Checked = bWithEmailConfirm;
            tb_EmailAddress.Text = emailasdress;
            tb_Benutzer.Text = username;
            tb_Password.Text = password;
            tb_Nebenstelle.Text = nebenstelle;
        }
        /// <summary>
        /// Only trailing whitespace is removed, so "  abc  " is stored as "  abc".
        /// </summary>
        void Config_From_Form()
        {
            faxheader = this.tb_FaxHeader.Text.TrimEnd();
            faxstation = this.tb_FaxstationAddress.Text.TrimEnd();
            bWithEmailConfirm = this.cb_WithEmailConfirm.Checked;
            emailasdress = this.tb_EmailAddress.Text.TrimEnd();
            username = this.tb_Benutzer.Text.TrimEnd();
            password = this.tb_Password.Text.TrimEnd();
            nebenstelle = this.tb_Nebenstelle.Text.TrimEnd();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            Config_From_Form();

            if (DatevUmfeld)
            {
                // Only trailing whitespace is trimmed, so leading spaces count as input.
                if ((tb_Benutzer.Text.TrimEnd().Length > 0) &&
                    (tb_Password.Text.TrimEnd().Length > 0) &&
                    (tb_FaxHeader.Text.Trim().Length > 0) &&
                    (tb_EmailAddress.Text.TrimEnd().Length > 0))
                {
                    // The untrimmed text goes to the address check, while the stored field was
                    // trimmed at the end.
                    string strEmail = tb_EmailAddress.Text;
                    try
                    {
                        ClassTECheck te = new ClassTECheck();
                        // wir prüfen das Format der mailadresse            
                        if (te.CheckMailAddress(strEmail, ""))
                        {
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487001, strEmail, ex.Message), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Shown when any of the four required fields is empty or blank.
                    MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487002), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Outside this mode, no field is checked before the dialog closes with OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void FormAssistent_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void cb_WithEmailConfirm_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox is hidden by the designer, so this handler runs only when code changes
            // Checked.
            tb_EmailAddress.Enabled = cb_WithEmailConfirm.Checked;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormAssistent_Load(object sender, EventArgs e)
        {
            if (DatevUmfeld)
            {
                // The prefix is added to the existing label text, which keeps its required-field
                // asterisk.
                lbl_Benutzer.Text = "IxmeZa-" + lbl_Benutzer.Text;
                lbl_Password.Text = "IxmeZa-" + lbl_Password.Text;

                // In this mode the extension and station fields are neither shown nor validated,
                // although Config_From_Form still copies them.
                lbl_Nebenstelle.Visible = false;
                tb_Nebenstelle.Visible = false;
                lbl_Faxstationadress.Visible = false;
                tb_FaxstationAddress.Visible = false;

            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            string strAssemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            string strDir = System.IO.Path.GetDirectoryName(strAssemblyLocation);
            string strHelpFile = System.IO.Path.Combine(strDir, "ZallaZa.chm");
            // Opens the help file without a navigator or keyword, unlike the F1 setup in the
            // constructor.
            Help.ShowHelp(this, strHelpFile);
        }
    }
}
