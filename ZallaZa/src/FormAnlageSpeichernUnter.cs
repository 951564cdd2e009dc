/*
 * Asks for an attachment's name. The caller sets aktSFFArchiv and ShowWarning before showing the
 * dialog, because Load copies ArchivName into the text box and shows the existing-name warning
 * only when asked. OK writes the trimmed text back and returns OK; Abbrechen returns Cancel and
 * leaves the name untouched.
 */
using System;
using System.Windows.Forms;

namespace ZallaZa
{
    /// <summary>
    /// Asks for the name under which a fax is kept as attachment (Anlage).
    /// </summary>
    public partial class FormAnlageSpeichernUnter : Form
    {
        public ClassSFFArchiv aktSFFArchiv;
        public bool ShowWarning;

        public FormAnlageSpeichernUnter()
        {
            InitializeComponent();
        }

        private void FormAnlageSpeichernUnter_Load(object sender, EventArgs e)
        {
            tb_ArchivName.Text = aktSFFArchiv.ArchivName;
            lbl_Warning.Visible = ShowWarning;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            aktSFFArchiv.ArchivName = tb_ArchivName.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
