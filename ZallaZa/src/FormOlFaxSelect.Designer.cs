namespace ZallaZa
{
    using System;
    partial class FormOlFaxSelect
    {
        /// <summary>
        /// Designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZallaZa.FormOlFaxSelect));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.labelFilter = new System.Windows.Forms.Label();
            this.labelOlFolder = new System.Windows.Forms.Label();
            this.comboBoxOlFolders = new System.Windows.Forms.ComboBox();
            this.dataGridViewContacts = new System.Windows.Forms.DataGridView();
            this.textBoxSearchString = new System.Windows.Forms.TextBox();
            this.progressBarLoad = new System.Windows.Forms.ProgressBar();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 5;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanelMain.Controls.Add(this.labelFilter, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.labelOlFolder, 2, 0);
            this.tableLayoutPanelMain.Controls.Add(this.comboBoxOlFolders, 3, 0);
            this.tableLayoutPanelMain.Controls.Add(this.dataGridViewContacts, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.textBoxSearchString, 1, 0);
            this.tableLayoutPanelMain.Controls.Add(this.progressBarLoad, 4, 0);
            this.tableLayoutPanelMain.Controls.Add(this.buttonHelp, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.flowLayoutPanel, 2, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(602, 226);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // labelFilter
            // 
            this.labelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFilter.AutoSize = true;
            this.labelFilter.Location = new System.Drawing.Point(6, 10);
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Padding = new System.Windows.Forms.Padding(0, 0, 0, 7);
            this.labelFilter.Size = new System.Drawing.Size(51, 20);
            this.labelFilter.TabIndex = 5;
            this.labelFilter.Text = "Suchfilter";
            // 
            // labelOlFolder
            // 
            this.labelOlFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOlFolder.AutoSize = true;
            this.labelOlFolder.Location = new System.Drawing.Point(326, 10);
            this.labelOlFolder.Name = "labelOlFolder";
            this.labelOlFolder.Padding = new System.Windows.Forms.Padding(0, 0, 0, 7);
            this.labelOlFolder.Size = new System.Drawing.Size(79, 20);
            this.labelOlFolder.TabIndex = 0;
            this.labelOlFolder.Text = "Outlook Ordner";
            // 
            // comboBoxOlFolders
            // 
            this.comboBoxOlFolders.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.comboBoxOlFolders.FormattingEnabled = true;
            this.comboBoxOlFolders.Location = new System.Drawing.Point(411, 6);
            this.comboBoxOlFolders.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.comboBoxOlFolders.Name = "comboBoxOlFolders";
            this.comboBoxOlFolders.Size = new System.Drawing.Size(144, 21);
            this.comboBoxOlFolders.TabIndex = 1;
            this.comboBoxOlFolders.Resize += new System.EventHandler(this.comboBoxOlFolders_Resize);
            // 
            // dataGridViewContacts
            // 
            this.dataGridViewContacts.AllowUserToAddRows = false;
            this.dataGridViewContacts.AllowUserToDeleteRows = false;
            this.dataGridViewContacts.AllowUserToResizeRows = false;
            this.dataGridViewContacts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewContacts.CausesValidation = false;
            this.dataGridViewContacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanelMain.SetColumnSpan(this.dataGridViewContacts, 5);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.CornflowerBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewContacts.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewContacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewContacts.Location = new System.Drawing.Point(5, 35);
            this.dataGridViewContacts.Margin = new System.Windows.Forms.Padding(5);
            this.dataGridViewContacts.MultiSelect = false;
            this.dataGridViewContacts.Name = "dataGridViewContacts";
            this.dataGridViewContacts.ReadOnly = true;
            this.dataGridViewContacts.RowHeadersVisible = false;
            this.dataGridViewContacts.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewContacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewContacts.ShowEditingIcon = false;
            this.dataGridViewContacts.Size = new System.Drawing.Size(592, 156);
            this.dataGridViewContacts.TabIndex = 2;
            this.dataGridViewContacts.DoubleClick += new System.EventHandler(this.dataGridViewContacts_DoubleClick);
            this.dataGridViewContacts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewContacts_KeyDown);
            // 
            // textBoxSearchString
            // 
            this.textBoxSearchString.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBoxSearchString.Location = new System.Drawing.Point(63, 7);
            this.textBoxSearchString.Name = "textBoxSearchString";
            this.textBoxSearchString.Size = new System.Drawing.Size(222, 20);
            this.textBoxSearchString.TabIndex = 0;
            this.textBoxSearchString.TextChanged += new System.EventHandler(this.textBoxSearchString_TextChanged);
            // 
            // progressBarLoad
            // 
            this.progressBarLoad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarLoad.Location = new System.Drawing.Point(563, 6);
            this.progressBarLoad.Margin = new System.Windows.Forms.Padding(3, 6, 5, 3);
            this.progressBarLoad.Name = "progressBarLoad";
            this.progressBarLoad.Size = new System.Drawing.Size(34, 21);
            this.progressBarLoad.TabIndex = 6;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonHelp, 2);
            this.buttonHelp.Image = global::ZallaZa.Properties.Resources.FI_Hilfe_16x16;
            this.buttonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelp.Location = new System.Drawing.Point(5, 200);
            this.buttonHelp.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(90, 23);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "Hilfe";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // flowLayoutPanel
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.flowLayoutPanel, 3);
            this.flowLayoutPanel.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel.Controls.Add(this.buttonSelect);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel.Location = new System.Drawing.Point(288, 196);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(314, 30);
            this.flowLayoutPanel.TabIndex = 3;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(219, 3);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.Location = new System.Drawing.Point(121, 3);
            this.buttonSelect.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(90, 23);
            this.buttonSelect.TabIndex = 0;
            this.buttonSelect.Text = "Übernehmen";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // FormOlFaxSelect
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(602, 226);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(610, 260);
            this.Name = "FormOlFaxSelect";
            this.Text = "ZallaZa - Outlook Kontakte";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOlFaxSelect_FormClosing);
            this.Load += new System.EventHandler(this.FormOlFaxSelect_Load);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.Label labelOlFolder;
        private System.Windows.Forms.ComboBox comboBoxOlFolders;
        private System.Windows.Forms.DataGridView dataGridViewContacts;
        private System.Windows.Forms.TextBox textBoxSearchString;
        private System.Windows.Forms.Label labelFilter;
        private System.Windows.Forms.ProgressBar progressBarLoad;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
