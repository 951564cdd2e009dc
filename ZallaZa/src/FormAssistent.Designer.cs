namespace ZallaZa
{
    partial class FormAssistent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tb_FaxHeader;
        private System.Windows.Forms.TextBox tb_FaxstationAddress;
        private System.Windows.Forms.TextBox tb_EmailAddress;
        private System.Windows.Forms.TextBox tb_Benutzer;
        private System.Windows.Forms.TextBox tb_Password;
        private System.Windows.Forms.TextBox tb_Nebenstelle;
        private System.Windows.Forms.Label lbl_FaxHeader;
        private System.Windows.Forms.Label lbl_Faxstationadress;
        private System.Windows.Forms.CheckBox cb_WithEmailConfirm;
        private System.Windows.Forms.Label lbl_Benutzer;
        private System.Windows.Forms.Label lbl_Password;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label lbl_Nebenstelle;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lbl_Email;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAssistent));
            this.tb_FaxHeader = new System.Windows.Forms.TextBox();
            this.tb_FaxstationAddress = new System.Windows.Forms.TextBox();
            this.tb_EmailAddress = new System.Windows.Forms.TextBox();
            this.tb_Benutzer = new System.Windows.Forms.TextBox();
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.tb_Nebenstelle = new System.Windows.Forms.TextBox();
            this.lbl_FaxHeader = new System.Windows.Forms.Label();
            this.lbl_Faxstationadress = new System.Windows.Forms.Label();
            this.cb_WithEmailConfirm = new System.Windows.Forms.CheckBox();
            this.lbl_Benutzer = new System.Windows.Forms.Label();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.lbl_Nebenstelle = new System.Windows.Forms.Label();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lbl_Email = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.btnHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tb_FaxHeader
            // 
            this.tb_FaxHeader.Location = new System.Drawing.Point(12, 33);
            this.tb_FaxHeader.Name = "tb_FaxHeader";
            this.tb_FaxHeader.Size = new System.Drawing.Size(516, 20);
            this.tb_FaxHeader.TabIndex = 0;
            // 
            // tb_FaxstationAddress
            // 
            this.tb_FaxstationAddress.Location = new System.Drawing.Point(12, 318);
            this.tb_FaxstationAddress.Name = "tb_FaxstationAddress";
            this.tb_FaxstationAddress.Size = new System.Drawing.Size(516, 20);
            this.tb_FaxstationAddress.TabIndex = 1;
            // 
            // tb_EmailAddress
            // 
            this.tb_EmailAddress.Location = new System.Drawing.Point(12, 90);
            this.tb_EmailAddress.Name = "tb_EmailAddress";
            this.tb_EmailAddress.Size = new System.Drawing.Size(516, 20);
            this.tb_EmailAddress.TabIndex = 2;
            // 
            // tb_Benutzer
            // 
            this.tb_Benutzer.Location = new System.Drawing.Point(12, 142);
            this.tb_Benutzer.Name = "tb_Benutzer";
            this.tb_Benutzer.Size = new System.Drawing.Size(516, 20);
            this.tb_Benutzer.TabIndex = 3;
            // 
            // tb_Password
            // 
            this.tb_Password.Location = new System.Drawing.Point(13, 186);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(515, 20);
            this.tb_Password.TabIndex = 4;
            this.tb_Password.UseSystemPasswordChar = true;
            // 
            // tb_Nebenstelle
            // 
            this.tb_Nebenstelle.Location = new System.Drawing.Point(13, 229);
            this.tb_Nebenstelle.Name = "tb_Nebenstelle";
            this.tb_Nebenstelle.Size = new System.Drawing.Size(515, 20);
            this.tb_Nebenstelle.TabIndex = 5;
            // 
            // lbl_FaxHeader
            // 
            this.lbl_FaxHeader.AutoSize = true;
            this.lbl_FaxHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FaxHeader.Location = new System.Drawing.Point(13, 14);
            this.lbl_FaxHeader.Name = "lbl_FaxHeader";
            this.lbl_FaxHeader.Size = new System.Drawing.Size(92, 13);
            this.lbl_FaxHeader.TabIndex = 6;
            this.lbl_FaxHeader.Text = "Fax-Kopfzeile *";
            // 
            // lbl_Faxstationadress
            // 
            this.lbl_Faxstationadress.AutoSize = true;
            this.lbl_Faxstationadress.Location = new System.Drawing.Point(13, 299);
            this.lbl_Faxstationadress.Name = "lbl_Faxstationadress";
            this.lbl_Faxstationadress.Size = new System.Drawing.Size(97, 13);
            this.lbl_Faxstationadress.TabIndex = 7;
            this.lbl_Faxstationadress.Text = "Fax-Stationadresse";
            // 
            // cb_WithEmailConfirm
            // 
            this.cb_WithEmailConfirm.AutoSize = true;
            this.cb_WithEmailConfirm.Location = new System.Drawing.Point(336, 67);
            this.cb_WithEmailConfirm.Name = "cb_WithEmailConfirm";
            this.cb_WithEmailConfirm.Size = new System.Drawing.Size(192, 17);
            this.cb_WithEmailConfirm.TabIndex = 8;
            this.cb_WithEmailConfirm.Text = "Faxversand mit Email Bestätigigung";
            this.cb_WithEmailConfirm.UseVisualStyleBackColor = true;
            this.cb_WithEmailConfirm.Visible = false;
            this.cb_WithEmailConfirm.CheckedChanged += new System.EventHandler(this.cb_WithEmailConfirm_CheckedChanged);
            // 
            // lbl_Benutzer
            // 
            this.lbl_Benutzer.AutoSize = true;
            this.lbl_Benutzer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Benutzer.Location = new System.Drawing.Point(13, 126);
            this.lbl_Benutzer.Name = "lbl_Benutzer";
            this.lbl_Benutzer.Size = new System.Drawing.Size(96, 13);
            this.lbl_Benutzer.TabIndex = 9;
            this.lbl_Benutzer.Text = "Benutzername *";
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Password.Location = new System.Drawing.Point(13, 170);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(67, 13);
            this.lbl_Password.TabIndex = 10;
            this.lbl_Password.Text = "Passwort *";
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(292, 354);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 11;
            this.btn_OK.Text = "Übernehmen";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // lbl_Nebenstelle
            // 
            this.lbl_Nebenstelle.AutoSize = true;
            this.lbl_Nebenstelle.Location = new System.Drawing.Point(13, 213);
            this.lbl_Nebenstelle.Name = "lbl_Nebenstelle";
            this.lbl_Nebenstelle.Size = new System.Drawing.Size(63, 13);
            this.lbl_Nebenstelle.TabIndex = 12;
            this.lbl_Nebenstelle.Text = "Nebenstelle";
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(428, 354);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_cancel.TabIndex = 13;
            this.btn_cancel.Text = "Abbrechen";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lbl_Email
            // 
            this.lbl_Email.AutoSize = true;
            this.lbl_Email.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Email.Location = new System.Drawing.Point(13, 74);
            this.lbl_Email.Name = "lbl_Email";
            this.lbl_Email.Size = new System.Drawing.Size(249, 13);
            this.lbl_Email.TabIndex = 14;
            this.lbl_Email.Text = "Empfangs-Adresse für E-Mail-Bestätigung *";
            // 
            // btnHelp
            // 
            this.btnHelp.Image = global::ZallaZa.Properties.Resources.FI_Hilfe_16x16;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new System.Drawing.Point(12, 354);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 15;
            this.btnHelp.Text = "&Hilfe";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 252);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "* Pflichtfelder";
            // 
            // FormAssistent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 389);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lbl_Email);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.lbl_Nebenstelle);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.lbl_Benutzer);
            this.Controls.Add(this.cb_WithEmailConfirm);
            this.Controls.Add(this.lbl_Faxstationadress);
            this.Controls.Add(this.lbl_FaxHeader);
            this.Controls.Add(this.tb_Nebenstelle);
            this.Controls.Add(this.tb_Password);
            this.Controls.Add(this.tb_Benutzer);
            this.Controls.Add(this.tb_EmailAddress);
            this.Controls.Add(this.tb_FaxstationAddress);
            this.Controls.Add(this.tb_FaxHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormAssistent";
            this.Text = "ZallaZa -Einrichtungs-Assistent";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAssistent_FormClosing);
            this.Load += new System.EventHandler(this.FormAssistent_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
