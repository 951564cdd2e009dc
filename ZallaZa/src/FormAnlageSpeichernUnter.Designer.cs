namespace ZallaZa
{
    partial class FormAnlageSpeichernUnter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_ArchivName;
        private System.Windows.Forms.TextBox tb_ArchivName;
        private System.Windows.Forms.Label lbl_Warning;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_cancel;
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
            this.lbl_ArchivName = new System.Windows.Forms.Label();
            this.tb_ArchivName = new System.Windows.Forms.TextBox();
            this.lbl_Warning = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_ArchivName
            // 
            this.lbl_ArchivName.AutoSize = true;
            this.lbl_ArchivName.Location = new System.Drawing.Point(13, 15);
            this.lbl_ArchivName.Name = "lbl_ArchivName";
            this.lbl_ArchivName.Size = new System.Drawing.Size(108, 13);
            this.lbl_ArchivName.TabIndex = 0;
            this.lbl_ArchivName.Text = "Name der Anlage";
            // 
            // tb_ArchivName
            // 
            this.tb_ArchivName.Location = new System.Drawing.Point(16, 34);
            this.tb_ArchivName.Name = "tb_ArchivName";
            this.tb_ArchivName.Size = new System.Drawing.Size(352, 20);
            this.tb_ArchivName.TabIndex = 1;
            // 
            // lbl_Warning
            // 
            this.lbl_Warning.AutoSize = true;
            this.lbl_Warning.ForeColor = System.Drawing.Color.Crimson;
            this.lbl_Warning.Location = new System.Drawing.Point(13, 62);
            this.lbl_Warning.Name = "lbl_Warning";
            this.lbl_Warning.Size = new System.Drawing.Size(250, 13);
            this.lbl_Warning.TabIndex = 2;
            this.lbl_Warning.Text = "Eine Anlage mit diesem Namen existiert bereits!";
            this.lbl_Warning.Visible = false;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(162, 86);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(268, 86);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "Abbrechen";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // FormAnlageSpeichernUnter
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(384, 121);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.lbl_Warning);
            this.Controls.Add(this.tb_ArchivName);
            this.Controls.Add(this.lbl_ArchivName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAnlageSpeichernUnter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Als Anlage speichern unter";
            this.Load += new System.EventHandler(this.FormAnlageSpeichernUnter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
