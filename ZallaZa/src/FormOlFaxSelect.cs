/*
 * Shows a dialog for picking a fax number from Outlook contacts. The constructor builds a DataSet
 * with two tables. The address-list table is bound to the folder combo box, and the contacts table
 * is seen through a sorted, filtered DataView bound to the grid. The constructor then starts a
 * BackgroundWorker, which opens Outlook by late binding and adds the address lists first. It then
 * walks each top-level store's folder tree, adding contacts that have at least one fax number and
 * posting each row to the UI thread through the captured SynchronizationContext. Progress reports
 * rebind the combo and the grid, while the combo selection and the search text together set the
 * DataView row filter. Accepting a row sets SelectedFaxAdressat and SelectedFaxNumber and closes
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZallaZa
{
    using System.ComponentModel;

    /// <summary>
    /// Description of FormOlFaxSelect.
    /// </summary>
    public partial class FormOlFaxSelect : Form
    {
        #region fileds

        /// <summary>
        /// Holds the "AdressList" and "Contacts" tables; a contact row points at its address-list
        /// row by storing that row's ID in AdressListID.
        /// </summary>
        private readonly DataSet _ds = new DataSet();
        private readonly BindingSource _bsAdressList = new BindingSource();
        private readonly BindingSource _bsContacts = new BindingSource();
        private readonly string _dsTableNameAdressList = "AdressList";
        private readonly string _dsTableNameContacts = "Contacts";
        /// <summary>
        /// Started at the end of the constructor, so loading begins as soon as the form is built,
        /// before it is shown.
        /// </summary>
        private readonly BackgroundWorker _backgroundWorkerLoadContacts = new BackgroundWorker();
        /// <summary>
        /// Captured in the constructor; worker code passes every row insert through its synchronous
        /// Send, so the worker waits until the bound table has changed on the UI thread.
        /// </summary>
        private readonly System.Threading.SynchronizationContext _uiContext;
        private bool _textBoxSearchStringValid = true;

        /// <summary>
        /// Sorted by FullName; UpdateContactFilter rewrites its RowFilter to show one address list
        /// and a name prefix.
        /// </summary>
        private DataView _dvContacts;
        /// <summary>
        /// Created on the worker thread in DoWork; every member access on it is resolved at run
        /// time.
        /// </summary>
        private dynamic _olApp;

        /// <summary>
        /// Contact count seen at the last progress report; the grid's DataSource is reassigned only
        /// when the count has changed since then.
        /// </summary>
        private int _dataGridViewRowCountSave;

        #endregion

        #region properties

        /// <summary>
        /// the selected fax number
        /// </summary>
        public string SelectedFaxNumber { get; private set; }

        /// <summary>
        /// the selected Fax Adressate
        /// </summary>
        public string SelectedFaxAdressat { get; private set; }

        /// <summary>
        /// set to false if load outlook contacts fails
        /// </summary>
        public bool bOutlookOK = true;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor of the Outlook Search window
        /// </summary>
        public FormOlFaxSelect()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            this.InitializeComponent();

            // Create the data table for Dataset
            var dtAdressList = this._ds.Tables.Add(this._dsTableNameAdressList);
            // ID is the running index given to each list while reading, as a string such as "0" or
            // "1"; OlAdressListEntryID keeps the Outlook list ID that contact folders are matched
            // against by suffix.
            dtAdressList.Columns.Add("ID", typeof(string));
            dtAdressList.Columns.Add("Name", typeof(string));
            dtAdressList.Columns.Add("OlAdressListEntryID", typeof(string));

            // Bind Dataset to binding sources
            this._bsAdressList.DataSource = this._ds;
            this._bsAdressList.DataMember = this._dsTableNameAdressList;
            // Fires when the combo changes list, including when ResetBindings first fills it, and
            // reapplies the contact filter.
            this._bsAdressList.CurrentChanged += this._bsAdressList_CurrentChanged;
            this.comboBoxOlFolders.DataSource = this._bsAdressList;
            this.comboBoxOlFolders.DisplayMember = "Name";

            // Create the data table for Dataset
            var dtContacts = this._ds.Tables.Add(this._dsTableNameContacts);
            // AdressListID holds the ID of the address-list row whose folder the contact was read
            // from.
            dtContacts.Columns.Add("AdressListID", typeof(string));
            dtContacts.Columns.Add("CompanyName", typeof(string));
            dtContacts.Columns.Add("FullName", typeof(string));
            dtContacts.Columns.Add("BusinessFaxNumber", typeof(string));
            dtContacts.Columns.Add("HomeFaxNumber", typeof(string));
            dtContacts.Columns.Add("OtherFaxNumber", typeof(string));

            // Bind dataset to dataview
            this._dvContacts = new DataView(dtContacts);
            this._dvContacts.Sort = "FullName ASC";

            // Bind datview to binding sources
            this._bsContacts.DataSource = this._dvContacts;
            // Columns are defined by hand below, and their order fixes the cell indexes read in
            // buttonSelect_Click: 0 company, 1 name, 2 business fax, 3 home fax, 4 other fax.
            this.dataGridViewContacts.AutoGenerateColumns = false;

            // Configure DataGridView for Adress Display
            var dataGridViewCol01 = new DataGridViewTextBoxColumn();
            dataGridViewCol01.DataPropertyName = "CompanyName";
            dataGridViewCol01.HeaderText = "Firma";
            this.dataGridViewContacts.Columns.Add(dataGridViewCol01);
            var dataGridViewCol02 = new DataGridViewTextBoxColumn();
            dataGridViewCol02.DataPropertyName = "FullName";
            dataGridViewCol02.HeaderText = "Name";
            this.dataGridViewContacts.Columns.Add(dataGridViewCol02);
            var dataGridViewCol03 = new DataGridViewTextBoxColumn();
            dataGridViewCol03.DataPropertyName = "BusinessFaxNumber";
            dataGridViewCol03.HeaderText = "Fax geschäftlich";
            this.dataGridViewContacts.Columns.Add(dataGridViewCol03);
            var dataGridViewCol04 = new DataGridViewTextBoxColumn();
            dataGridViewCol04.DataPropertyName = "HomeFaxNumber";
            dataGridViewCol04.HeaderText = "Fax privat";
            this.dataGridViewContacts.Columns.Add(dataGridViewCol04);
            var dataGridViewCol05 = new DataGridViewTextBoxColumn();
            dataGridViewCol05.DataPropertyName = "OtherFaxNumber";
            dataGridViewCol05.HeaderText = "Fax weitere";
            this.dataGridViewContacts.Columns.Add(dataGridViewCol05);

            // Configure background worker
            this._backgroundWorkerLoadContacts.WorkerReportsProgress = true;
            this._backgroundWorkerLoadContacts.WorkerSupportsCancellation = true;
            this._backgroundWorkerLoadContacts.DoWork += this._backgroundWorkerLoadContacts_DoWork;
            // The end of loading is handled in ProgressChanged, when a report of 100 arrives.
            this._backgroundWorkerLoadContacts.ProgressChanged += this._backgroundWorkerLoadContacts_ProgressChanged;

            // Configure Helpprovider
            var helpfile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase), "ZallaZa.chm");
            // The help file is looked for next to the executing assembly; F1 in the search box or
            // in the grid opens topic ID "8".
            this.helpProvider1.HelpNamespace = helpfile;
            this.helpProvider1.SetHelpNavigator(this.textBoxSearchString, HelpNavigator.TopicId);
            this.helpProvider1.SetHelpKeyword(this.textBoxSearchString, "8");
            this.helpProvider1.SetHelpNavigator(this.dataGridViewContacts, HelpNavigator.TopicId);
            this.helpProvider1.SetHelpKeyword(this.dataGridViewContacts, "8");

            // The worker adds its rows on this (the UI) thread, since the tables are bound to the combo box and the grid
            this._uiContext = System.Threading.SynchronizationContext.Current;

            // Start backgroundworker
            this._backgroundWorkerLoadContacts.RunWorkerAsync();
        }

        #endregion

        #region events

        void FormOlFaxSelect_Load(object sender, EventArgs e)
        {
        }

        void FormOlFaxSelect_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        void textBoxSearchString_TextChanged(object sender, EventArgs e)
        {
            // filter with regular expression
            var regex = @"^[\p{L}\p{N}%*,_\s]+$";
            // Allows only letters, digits, %, *, comma, underscore and whitespace, so a quote
            // never reaches the filter string built by UpdateContactFilter; an empty box passes
            // and shows the whole list.
            if (!string.IsNullOrEmpty(this.textBoxSearchString.Text) && !Regex.IsMatch(this.textBoxSearchString.Text, regex))
            {
                this.TextBoxSearchStringIsValid = false;
            }
            else
            {
                try
                {
                    // Text that passes the regex can still be refused by the DataView expression
                    // parser: "M*er" gives LIKE 'M*er%' with a wildcard inside the text. The
                    // exception then marks the box red and leaves the previous filter in place.
                    this.UpdateContactFilter();
                }
                catch (Exception)
                {
                    this.TextBoxSearchStringIsValid = false;

                    return;
                }

                this.TextBoxSearchStringIsValid = true;
            }
        }

        void buttonSelect_Click(object sender, EventArgs e)
        {
            // check if an address is selected
            if (this.dataGridViewContacts.CurrentCell == null)
            {
                return;
            }

            // Company and name cells joined by two spaces, e.g. "X" and "Y" give "X  Y"; it is
            // returned to the caller and used in the no-number message.
            this.SelectedFaxAdressat = this.dataGridViewContacts.Rows[this.dataGridViewContacts.CurrentCell.RowIndex].Cells[0].Value.ToString()
                                     + "  " 
                                     + this.dataGridViewContacts.Rows[this.dataGridViewContacts.CurrentCell.RowIndex].Cells[1].Value.ToString();

            // The clicked cell is used only when it is a non-empty fax cell (index 2 to 4). A
            // company or name cell, or an empty fax cell, falls back to the first non-empty of
            // business, home and other fax, in that order. A DBNull value casts to null and so
            // counts as empty.
            if ((this.dataGridViewContacts.CurrentCell == null) || string.IsNullOrEmpty(this.dataGridViewContacts.CurrentCell.Value as string)
                || this.dataGridViewContacts.CurrentCell.ColumnIndex <= 1)
            {
                // select default number
                if (string.IsNullOrEmpty(this.dataGridViewContacts.CurrentRow.Cells[2].Value as string))
                {
                    if (string.IsNullOrEmpty(this.dataGridViewContacts.CurrentRow.Cells[3].Value as string))
                    {
                        if (string.IsNullOrEmpty(this.dataGridViewContacts.CurrentRow.Cells[4].Value as string))
                        {
                            // None of the three numbers is set: the message names the contact and
                            // the form stays open.
                            MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487101, this.SelectedFaxAdressat), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        else
                        {
                            this.SelectedFaxNumber = this.dataGridViewContacts.CurrentRow.Cells[4].Value.ToString().Replace(" ", "");
                            this.Close();
                        }
                    }
                    else
                    {
                        this.SelectedFaxNumber = this.dataGridViewContacts.CurrentRow.Cells[3].Value.ToString().Replace(" ", "");
                        this.Close();
                    }
                }
                else
                {
                    this.SelectedFaxNumber = this.dataGridViewContacts.CurrentRow.Cells[2].Value.ToString().Replace(" ", "");
                    this.Close();
                }
            }
            else
            {
                // Spaces are stripped, e.g. "0 12 34" becomes "01234"; SelectedFaxNumber is only
                // assigned on paths that also close the form.
                this.SelectedFaxNumber = this.dataGridViewContacts.CurrentCell.Value.ToString().Replace(" ", "");
                this.Close();
            }
        }

        void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file itself, whereas F1 opens topic "8".
            var helpfile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase), "ZallaZa.chm");
            Help.ShowHelp(this, helpfile);
        }

        void dataGridViewContacts_DoubleClick(object sender, EventArgs e)
        {
            // For a mouse double click, acts only when the pointer is on a cell, so double clicks
            // on headers or on empty grid space do nothing; other sources accept directly.
            if (e is MouseEventArgs)
            {
                var ea = e as MouseEventArgs;
                if (this.dataGridViewContacts.HitTest(ea.X, ea.Y).Type == DataGridViewHitTestType.Cell)
                {
                    // AcceptButton is buttonSelect, so this runs the same selection as clicking
                    // it.
                    this.AcceptButton.PerformClick();
                }
            }
            else
            {
                this.AcceptButton.PerformClick();
            }
        }

        void _bsAdressList_CurrentChanged(object sender, EventArgs e)
        {
            if (!this.TextBoxSearchStringIsValid)
            {
                // Setting Text runs textBoxSearchString_TextChanged, which accepts the empty text
                // and turns the box back to normal colours.
                this.textBoxSearchString.Text = string.Empty;
            }

            try
            {
                // Re-filters for the newly chosen list; a parse error is ignored here and the
                // previous filter stays.
                this.UpdateContactFilter();
            }
            catch (Exception)
            {
                return;
            }
        }

        void dataGridViewContacts_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The key is marked handled so it is not processed further, and Enter only accepts
                // the current cell.
                e.SuppressKeyPress = true;
                this.AcceptButton.PerformClick();
            }
        }

        void comboBoxOlFolders_Resize(object sender, EventArgs e)
        {
            if (!this.comboBoxOlFolders.Focused)
            {
                // Clears highlighted text in the combo's edit part when it is resized while
                // unfocused, such as when its column span grows at the end of loading.
                this.comboBoxOlFolders.SelectionLength = 0;
            }
        }

        void _backgroundWorkerLoadContacts_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // late binding
                this._olApp = Activator.CreateInstance(Type.GetTypeFromProgID("Outlook.Application"));
            }
            catch (Exception)
            {
                // Lets the caller see that Outlook could not be started; no lists or contacts are
                // loaded and no progress is reported, so the bar stays visible.
                this.bOutlookOK = false;
                MessageBox.Show(Resource.DVN487040, "Outlook Kontakte", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // First pass: among the lists whose ID is exactly 60 characters, the last one's first
            // 58 characters become the store prefix.
            string strDataStoreName = null;
            foreach (var olAddresslist in this._olApp.Session.AddressLists)
            {
                var idString = olAddresslist.ID as string;
                if (idString.ToCharArray().Count() == 60)
                {
                    strDataStoreName = idString.Remove(58);
                }
            }

            var iAdressListCount = 0;
            // Second pass: the prefix is updated again from each 60-character ID met, and any list
            // whose ID starts with it, including the list that produced it, is not added.
            foreach (var olExchangeDefaultAddresslist in this._olApp.Session.AddressLists)
            {
                var id = olExchangeDefaultAddresslist.ID as string;
                if (id.ToCharArray().Count() == 60)
                {
                    strDataStoreName = id.Remove(58);
                }

                if (!string.IsNullOrEmpty(strDataStoreName) && id.StartsWith(strDataStoreName))
                {
                    continue;
                }

                var rows = this._ds.Tables[this._dsTableNameAdressList].Rows;
                object[] values = {
                           iAdressListCount.ToString(), // ID
                           olExchangeDefaultAddresslist.Name as string, // AdressList Name
                           olExchangeDefaultAddresslist.ID as string }; // AdressList ID
                // The insert runs on the UI thread because the table is bound to the combo box;
                // iAdressListCount grows only for lists actually added, so IDs run 0, 1, 2 without
                // gaps.
                this._uiContext.Send(_ => rows.Add(values), null);
                iAdressListCount++;
            }

            ((BackgroundWorker) sender).ReportProgress(0);

            // Number of top-level stores, used as the divisor; with 4 stores the reports are 25,
            // 50, 75 and 100 as each one is finished.
            var c = (int) this._olApp.Session.Folders.Count;
            var counter = 0.0;

            // data store holding the default contacts folder
            var defaultDataStore = this._olApp.Session.GetDefaultFolder(10).Parent;

            // The default store is read first so its contacts arrive first; the loop below skips
            // it by EntryID.
            this.recReadAdressListFolderCont(defaultDataStore);
            counter++;
            var progress = counter / Convert.ToDouble(c);
            ((BackgroundWorker) sender).ReportProgress(Convert.ToInt32(Math.Round(progress * 100)));

            foreach (var folder in this._olApp.Session.Folders)
            {
                if (folder.EntryID != defaultDataStore.EntryID)
                {
                    this.recReadAdressListFolderCont(folder);
                    counter++;
                    progress = counter / Convert.ToDouble(c);
                    ((BackgroundWorker) sender).ReportProgress(Convert.ToInt32(Math.Round(progress * 100)));
                }
            }
        }

        void _backgroundWorkerLoadContacts_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                // Report 0 is sent once, after all address lists are added; it makes the combo
                // show the new rows, and its CurrentChanged applies the first filter.
                this._bsAdressList.ResetBindings(false);
            }

            if (this._dataGridViewRowCountSave != this._bsContacts.Count)
            {
                this._dataGridViewRowCountSave = this._bsContacts.Count;
                // Reassigns the grid's source so rows added since the last report show up; when
                // the count is unchanged, nothing is rebound.
                this.dataGridViewContacts.DataSource = this._bsContacts;
            }

            this.progressBarLoad.Value = e.ProgressPercentage;

            // 100 means the last store is done; the bar's column is handed over to the combo.
            if (e.ProgressPercentage == 100)
            {
                this.progressBarLoad.Visible = false;
                this.tableLayoutPanelMain.SetColumnSpan(this.comboBoxOlFolders, 2);
                this.dataGridViewContacts.DataSource = this._bsContacts;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Reads one folder and, recursively, all its subfolders on the worker thread. Contact
        /// folders are matched to address-list rows, and their fax-bearing contacts are added to
        /// the Contacts table.
        /// </summary>
        void recReadAdressListFolderCont(dynamic olDataStoreFolder)
        {
            if (olDataStoreFolder.DefaultMessageClass == "IPM.Contact")
            {
                var msId = olDataStoreFolder.EntryID as string;

                foreach (DataRow adressListRow in this._ds.Tables[this._dsTableNameAdressList].Rows)
                {
                    // A folder belongs to each address list whose Outlook ID ends with the
                    // folder's EntryID, ignoring case. A folder matching several lists is read
                    // once per list, each time with that list's ID.
                    if ((adressListRow["OlAdressListEntryID"] as string).EndsWith(msId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var iContactCount = 0;
                        foreach (dynamic olOneContact in olDataStoreFolder.Items)
                        {
                            // Items that are not contacts are skipped but still released below.
                            var messageClass = olOneContact.MessageClass as string;
                            if (messageClass != null && (messageClass == "IPM.Contact"))
                            {
                                var rowContact = this._ds.Tables[this._dsTableNameContacts].NewRow();
                                rowContact["AdressListID"] = adressListRow["ID"] as string;
                                rowContact["CompanyName"] = olOneContact.CompanyName;
                                rowContact["FullName"] = olOneContact.LastNameAndFirstName;
                                rowContact["BusinessFaxNumber"] = olOneContact.BusinessFaxNumber;
                                rowContact["HomeFaxNumber"] = olOneContact.HomeFaxNumber;
                                rowContact["OtherFaxNumber"] = olOneContact.OtherFaxNumber;
                                // Only contacts with at least one of the three fax numbers are
                                // kept.
                                if ((!string.IsNullOrEmpty(rowContact["BusinessFaxNumber"] as string))
                                    || (!string.IsNullOrEmpty(rowContact["HomeFaxNumber"] as string))
                                    || (!string.IsNullOrEmpty(rowContact["OtherFaxNumber"] as string)))
                                {
                                    // The row is added on the UI thread and the binding position
                                    // restored afterwards, since an insert into the sorted view
                                    // can shift the current row.
                                    this._uiContext.Send(_ =>
                                    {
                                        var currentRow = this._bsContacts.Position;
                                        this._ds.Tables[this._dsTableNameContacts].Rows.Add(rowContact);
                                        this._bsContacts.Position = currentRow;
                                    }, null);
                                }
                            }

                            // Each item's COM reference is released as soon as it is read; after
                            // every 51 items the thread waits for pending finalizers.
                            Marshal.FinalReleaseComObject(olOneContact);

                            iContactCount++;
                            if (iContactCount > 50)
                            {
                                GC.WaitForPendingFinalizers();
                                iContactCount = 0;
                            }

                            // A cancel request ends the whole walk, including this folder's
                            // subfolders.
                            if (this._backgroundWorkerLoadContacts.CancellationPending)
                            {
                                return;
                            }
                        }
                    }
                }
            }

            GC.WaitForPendingFinalizers();

            // Subfolders are walked whether or not this folder holds contacts.
            foreach (var olFolder in olDataStoreFolder.Folders)
            {
                this.recReadAdressListFolderCont(olFolder);
                if (this._backgroundWorkerLoadContacts.CancellationPending)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// For list ID "1" and text "Mü" it sets "AdressListID = '1' AND FullName LIKE 'Mü%'".
        /// Nothing changes until the combo has a current row. The text is inserted as typed, so
        /// parse errors surface to the callers, which catch them.
        /// </summary>
        void UpdateContactFilter()
        {
            if ((this._bsAdressList.Current != null) && (this.textBoxSearchString.Text != null))
            {
                this._dvContacts.RowFilter = "AdressListID = '" + ((DataRowView)this._bsAdressList.Current)["ID"]
                                             + "' AND FullName LIKE '" + this.textBoxSearchString.Text + "%'";
            }
        }

        /// <summary>
        /// Setting it also colours the search box: white on crimson when false, the system window
        /// colours when true.
        /// </summary>
        bool TextBoxSearchStringIsValid
        {
            get => this._textBoxSearchStringValid;

            set
            {
                if (value)
                {
                    this.textBoxSearchString.BackColor = SystemColors.Window;
                    this.textBoxSearchString.ForeColor = SystemColors.WindowText;
                }
                else
                {
                    this.textBoxSearchString.BackColor = Color.Crimson;
                    this.textBoxSearchString.ForeColor = Color.White;
                }

                this._textBoxSearchStringValid = value;
            }
        }

        #endregion
    }
}
