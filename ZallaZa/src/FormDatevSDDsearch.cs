/*
 * Lets the user pick a contact and one of its fax numbers from the SDD master data reached through
 * DynamicProxy, and hands the choice back through the public FaxNumber and FaxAdressat fields.
 * When the form loads, a BackgroundWorker runs fillAdressaten. It sends a Read request for Kontakt
 * elements and has ProcessKontakte parse the XML reply into the shared SDDAdressaten list. When
 * the worker completes, and on every search-text or checkbox change, FillListDgv filters that list
 * into the grid, each row carrying its contact in Tag. Selecting a row calls
 * ReadDetailsForKontakt, which sends a second Read filtered by the contact's ID and fills the
 * fax-number list; OK copies the selected number and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace ZallaZa
{
    /// <summary>
    /// Callers read FaxNumber and FaxAdressat once the form has closed with DialogResult.OK; Cancel
    /// or Esc leaves both empty.
    /// </summary>
    public class FormDatevSDDsearch : Form
    {
        /// <summary>
        /// The presence check, the contact list read and the detail read all send this same
        /// contract and data environment pair.
        /// </summary>
        private const string contractIdentifier = "Datev.Sdd.Contract.Browse.1.2";
        private const string dataEnvironment = "Datev.DataEnvironment.Default";
        /// <summary>
        /// Kontakt is both the ElementName requested when listing and the element ProcessKontakte
        /// scans for; SchnellInformation is the element requested for one contact's details.
        /// </summary>
        private const string elementNameBrowseKontakt = "Kontakt";
        private const string elementNameForDetails = "SchnellInformation";
        /// <summary>
        /// ProcessKontakte checks the child elements in this ShowColumns order (Bezeichnung, then
        /// Kurzname, Aliasname, Typ), so the two must change together. Ordering by Bezeichnung
        /// ascending means the grid comes out sorted by name without sorting here.
        /// </summary>
        private const string filterExpressionForKontakt = "\r\n                    <FilterExpression>                   \r\n                      <ShowColumns list=\"@ID,@Status,Bezeichnung,Kurzname,Aliasname,Typ\"/>\r\n                      <Order><OrderField name=\"Bezeichnung\" direction=\"ASCENDING\"/></Order>\r\n                    </FilterExpression>";
        private const string filterExpressionForDetails = "\r\n                    <FilterExpression>\r\n                    <ComparisonExpression operator=\"Equals\">\r\n                        <LeftOperand>\r\n                          <Field name=\"@ID\"/>\r\n                        </LeftOperand>\r\n                        <RightOperand>\r\n                          <Literal type=\"Guid\" value=\"{0}\"/>\r\n                        </RightOperand>\r\n                      </ComparisonExpression>  \r\n                      <ShowColumns list=\"@ID,Typ,Bezeichnung,Kommunikationsverbindungen,Beziehungen\"/>\r\n                      <Order><OrderField name=\"Bezeichnung\" direction=\"ASCENDING\"/></Order>\r\n                    </FilterExpression>";

        /// <summary>
        /// Unfiltered cache of all contacts, filled on the worker thread by ProcessKontakte and
        /// read on the UI thread by FillListDgv. Filtering never re-queries; it only rebuilds the
        /// grid from this list.
        /// </summary>
        private BindingList<ClassDatevSDDAdressat> SDDAdressaten = new BindingList<ClassDatevSDDAdressat>();
        /// <summary>
        /// FaxNumber is the selected fax list entry with all spaces removed; FaxAdressat is the
        /// Bezeichnung of the contact whose details were last loaded. btnCancel_Click resets both
        /// to empty.
        /// </summary>
        public string FaxNumber = "";
        public string FaxAdressat = "";

        private string HelpContext = "9"; // Integer id of the help topic

        //
        // Konstruktor
        //
        public FormDatevSDDsearch()
        {
            InitializeComponent();
            // The help file is ZallaZa.chm in the directory taken from the executing assembly's
            // CodeBase; btnHelp_Click rebuilds the same path.
            string hlp = System.IO.Path.Combine(
              System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase),
              "ZallaZa.chm");
            helpProvider1.HelpNamespace = hlp;
            // TopicId navigation makes F1 on the search box and on the grid open the topic whose
            // numeric id is HelpContext.
            helpProvider1.SetHelpNavigator(this.tbSearch, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(this.tbSearch, HelpContext);
            helpProvider1.SetHelpNavigator(this.dgv_DatevAdressaten, HelpNavigator.TopicId);
            helpProvider1.SetHelpKeyword(this.dgv_DatevAdressaten, HelpContext);
        }
 
        //
        // Prüfung ob SDD vorhanden
        //
        public static bool CheckDatevSDDpresent()
        {
            // Returns true once the proxy connects and a Read request can be created and given its
            // parameters. The request is not executed, so no data is fetched. Any exception along
            // the way is swallowed and yields false.
            bool rc = false;
            try
            {
                DynamicProxy proxy = new DynamicProxy();

                if (proxy.Connect())
                {
                    var requestHelper = proxy.RequestHelper;
                    var requestHandler = proxy.RequestHandler;

                    if (!requestHelper.Equals(null) && !requestHandler.Equals(null))
                    {
                        dynamic request = requestHelper.CreateRequest();

                        request.InterfaceName = "Datev.Sdd.Data.ClientInterfaces.IDataObjectCollectionAccess";
                        request.Method = "Read";
                        request.ContractIdentifier = contractIdentifier;
                        request.DataEnvironmentIdentifier = dataEnvironment;

                        request.SetParameter("FilterExpression", "");
                        request.SetParameter("ElementName", "KontaktDetail");

                        rc = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }

        //
        // Kontakte (Adressaten) in interne Struktur aufbereiten
        //
        private void ProcessKontakte(dynamic response)
        {
            // Cleared first so that a repeated load replaces the contacts instead of appending to
            // them.
            this.SDDAdressaten.Clear();
            using (XmlReader reader = response.CreateReader())
            {
                // Each Kontakt element becomes one ClassDatevSDDAdressat; ReadToFollowing skips
                // every node in between.
                while (reader.ReadToFollowing(elementNameBrowseKontakt))
                {
                    var kontakt = new ClassDatevSDDAdressat();

                    // 1. Attribut: ID des Adressaten lesen
                    reader.MoveToFirstAttribute();
                    // new Guid throws on a missing or malformed ID. The exception leaves this loop
                    // and is swallowed in fillAdressaten, so SDDAdressaten keeps only the contacts
                    // read before it. Status is kept as text, and FillListDgv treats "1" as
                    // active.
                    kontakt.ID = new Guid(reader.GetAttribute("ID"));
                    kontakt.Status = reader.GetAttribute("Status");

                    // ReadElementContentAsString leaves the reader on the node after the element's
                    // end tag, so each following check looks at the next sibling. Kurzname is read
                    // only to step past it, and an absent element leaves its property unset.
                    if (reader.ReadToFollowing("Bezeichnung"))
                    { kontakt.Name = reader.ReadElementContentAsString(); }

                    if (reader.Name == "Kurzname")
                    { reader.ReadElementContentAsString(); } // Kurzname

                    if (reader.Name == "Aliasname")
                    { kontakt.Alias = reader.ReadElementContentAsString(); }  // Alias

                    if (reader.Name == "Typ")
                    { kontakt.Typ = reader.ReadElementContentAsString(); }  // Typ

                    SDDAdressaten.Add(kontakt);
                }
            }
        }
       
        //
        // GUI Liste (dataGridView) befüllen
        //
        private void FillListDgv(string matchstring)
        {
            // While the worker still fills SDDAdressaten, RunWorkerCompleted lists them later with the text typed so far.
            if (this.backgroundWorkerSDD.IsBusy)
                return;
            // Matching is case-insensitive because both sides are lowered; for example, "  Mül"
            // becomes "mül".
            matchstring = matchstring.Trim().ToLower();
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Details from the previous selection are cleared here and are reloaded at the end
            // only if a row is selected after the refill.
            lbStatus.Items.Clear();
            lbStatus.Items.Add("SddLeanClient start");
            lbDatevBeziehungen.Items.Clear();
            lbDatevFaxnummern.Items.Clear();
            dgv_DatevAdressaten.Rows.Clear();
            bool containsMatch = false;
            if (!string.IsNullOrEmpty(matchstring))
            {
                // A leading '*' selects substring matching and is stripped. For example, "*gmbh"
                // lists every name containing "gmbh", while "gmbh" lists only names starting with
                // it; a bare "*" leaves an empty pattern, which lists everything.
                if (matchstring[0] == '*')
                {
                    containsMatch = true;
                    matchstring = matchstring.Substring(1);
                }
            }

            // DataGridView LIST
            foreach (ClassDatevSDDAdressat adr in SDDAdressaten)
            {
                // With "Nur aktive Kontakte" checked, only contacts whose Status is "1" pass.
                if (chkOnlyActive.Checked && !adr.Status.Equals("1"))
                {
                    continue;
                }
                bool canWrite = true;
                // Contacts with an empty or blank name are never listed, whatever the filter.
                if (string.IsNullOrWhiteSpace(adr.Name))
                {
                    canWrite = false;
                }
                if (canWrite && !string.IsNullOrEmpty(matchstring))
                {
                    if (containsMatch)
                    {
                        canWrite = adr.Name.ToLower().Contains(matchstring);
                    }
                    else
                    {
                        canWrite = adr.Name.ToLower().StartsWith(matchstring);
                    }
                }
                if (canWrite)
                {
                    // The Typ text becomes the image index in il_DatevKontaktTyp: 0 contact, 1
                    // natural person, 2 company. This matches TypDesAdressats and the image key
                    // order set in the designer.
                    int typ = System.Convert.ToInt16(adr.Typ);

                    DataGridViewRow row = new DataGridViewRow();
                    // Zeilendaten aus internem Adress-Objekt
                    row.SetValues();
                    row.Tag = adr; // das interne Adress-Objekt einbinden!!!

                    // Rows.Add fills the columns in order Name, Alias (hidden), Typ image, and
                    // returns the new row's index. The Tag set through that index is what
                    // dgv_DatevAdressaten_Click and the code below cast back to the contact.
                    int rowNr = dgv_DatevAdressaten.Rows.Add(adr.Name, adr.Alias, il_DatevKontaktTyp.Images[typ]);
                    // Zeilendaten aus internem Adress-Objekt
                    dgv_DatevAdressaten.Rows[rowNr].Tag = adr; // das interne Adress-Objekt einbinden!!!
                }
            }
            Cursor.Current = cur;
            // If a row is selected after the refill, its details load at once so the fax list
            // matches the visible selection; otherwise the fax list stays empty.
            if (dgv_DatevAdressaten.SelectedRows.Count > 0)
            {
                if (dgv_DatevAdressaten.SelectedRows[0].Tag != null)
                {
                    ClassDatevSDDAdressat adr = (ClassDatevSDDAdressat)dgv_DatevAdressaten.SelectedRows[0].Tag;
                    this.FaxAdressat = adr.Name;
                    ReadDetailsForKontakt(adr.ID);
                }
            }
        }

        //
        // Detailinfo zu Kontakt/Adressat beschaffen
        // - Beziehungen und deren Standardkommunikationsverbindungen
        //
        private void ReadDetailsForKontakt(Guid kontaktGuid)
        {
            // There is no try/catch here, so failures while executing or parsing propagate to the
            // handler or to FillListDgv that called it. If Connect returns false, nothing happens
            // and the lists keep their content.
            DynamicProxy proxy = new DynamicProxy();

            if (proxy.Connect())
            {
                var requestHelper = proxy.RequestHelper;
                var requestHandler = proxy.RequestHandler;

                // den filterExpressionString erst hier mit der GUID des Adressaten neu aufbereiten:
                string fltrExpString = string.Format(CultureInfo.InvariantCulture, filterExpressionForDetails, kontaktGuid.ToString());

                dynamic request = requestHelper.CreateRequest();

                request.ContractIdentifier = contractIdentifier;
                request.DataEnvironmentIdentifier = dataEnvironment;
                request.InterfaceName = "Datev.Sdd.Data.ClientInterfaces.IDataObjectCollectionAccess";
                request.Method = "Read";

                request.SetParameter("FilterExpression", fltrExpString);
                request.SetParameter("ElementName", elementNameForDetails);
                lbStatus.Items.Add("request: " + kontaktGuid.ToString());

                // Listen vor Lesevorgang leeren
                lbDatevBeziehungen.Items.Clear();
                lbDatevFaxnummern.Items.Clear();


                // Runs on the UI thread; the using block disposes the envelope once the reply has
                // been parsed.
                dynamic response = requestHandler.Execute(request);

                using (dynamic responseEnvelope = response)
                {
                    if (responseEnvelope.HasData)
                    {
                        using (XmlReader reader = responseEnvelope.CreateReader())
                        {
                            // The loop walks the reply node by node. The checks that consume
                            // content move the reader forward, so the next Read continues after
                            // what they consumed.
                            int beziehungen = 0;
                            while (reader.Read())
                            {
                                if (reader.Name == "Beziehungen" && reader.NodeType == XmlNodeType.Element)
                                    beziehungen++;
                                if (reader.Name == elementNameForDetails && reader.NodeType == XmlNodeType.Element)
                                {
                                    // Scans forward to the first Bezeichnung start tag after
                                    // SchnellInformation and logs its text to lbStatus. If there
                                    // is none, the reader reaches end of file, an empty string is
                                    // logged, and the outer loop ends.
                                    Guid guid = new Guid(reader.GetAttribute("ID"));
                                    string str = "";
                                    while (reader.ReadState != ReadState.EndOfFile)
                                    {
                                        if (reader.Name == "Bezeichnung")
                                        {
                                            if (reader.NodeType == XmlNodeType.Element)
                                                break;
                                        }
                                        reader.Read();
                                    }

                                    if (reader.ReadState != ReadState.EndOfFile)
                                    {
                                        str = reader.ReadElementContentAsString();
                                    }
                                    lbStatus.Items.Add(str); // Adressat

                                }
                                // Each Medium element starts one entry: its integer is read, then
                                // the optional siblings Nummer (skipped), NormierteNummer (kept)
                                // and Notiz are consumed in that order. Only Medium.Fax (5)
                                // entries with a non-empty NormierteNummer are listed. For
                                // example, "12 34 56" with Notiz "Zentrale" is listed as "12 34
                                // 56; (Zentrale)", and without a note as "12 34 56".
                                if (reader.Name == "Medium")
                                {
                                    int mediumID = reader.ReadElementContentAsInt();
                                    string nummer = "";
                                    string notiz = "";
                                    if (reader.ReadState != ReadState.EndOfFile && reader.Name == "Nummer")
                                    {
                                        nummer = "";
                                        notiz = "";
                                        reader.ReadElementContentAsString();
                                    }
                                    if (reader.ReadState != ReadState.EndOfFile && reader.Name == "NormierteNummer")
                                    { nummer = reader.ReadElementContentAsString(); }
                                    if (reader.ReadState != ReadState.EndOfFile && reader.Name == "Notiz")
                                    { notiz = reader.ReadElementContentAsString(); }
                                    if (mediumID == (int)Medium.Fax)
                                    {
                                        if (nummer.Length > 0)
                                        {
                                            if (notiz.Length > 0)
                                            { lbDatevFaxnummern.Items.Add(string.Format("{0}; ({1})", nummer, notiz)); }
                                            else
                                            { lbDatevFaxnummern.Items.Add(string.Format("{0}", nummer)); }
                                            nummer = "";
                                            notiz = "";
                                        }
                                    }
                                }
                                // Relationship lines (role, indented name, blank spacer) are added
                                // only while no Beziehungen element has been counted;
                                // lbDatevBeziehungen is hidden in the designer.
                                if (beziehungen == 0 && reader.Name == "Beziehung")
                                {
                                    string rolle = reader.GetAttribute("Rolle");
                                    string beziehungName = reader.GetAttribute("Name");
                                    lbDatevBeziehungen.Items.Add(string.Format("{0}", rolle));
                                    lbDatevBeziehungen.Items.Add(string.Format("    {0}", beziehungName));
                                    lbDatevBeziehungen.Items.Add(string.Format(" "));
                                }
                            }
                        }
                    }
                }
                // Selecting the first number raises SelectedIndexChanged, which sets FaxNumber, so
                // OK works without the user touching the list.
                if (lbDatevFaxnummern.Items.Count >= 1)
                { lbDatevFaxnummern.SelectedIndex = 0; }
            }
        }


        //
        // SDD Adressaten einlesen
        //
        public void fillAdressaten()
        {
            // Called from backgroundWorkerSDD_DoWork, off the UI thread. All exceptions are
            // swallowed, so a failed connection or parse leaves SDDAdressaten unchanged or partly
            // filled, and the grid simply shows fewer or no contacts.
            try
            {
                DynamicProxy proxy = new DynamicProxy();

                if (proxy.Connect())
                {
                    var requestHelper = proxy.RequestHelper;
                    var requestHandler = proxy.RequestHandler;

                    dynamic request = requestHelper.CreateRequest();

                    request.ContractIdentifier = contractIdentifier;
                    request.DataEnvironmentIdentifier = dataEnvironment;
                    request.InterfaceName = "Datev.Sdd.Data.ClientInterfaces.IDataObjectCollectionAccess";
                    request.Method = "Read";

                    request.SetParameter("FilterExpression", filterExpressionForKontakt);
                    request.SetParameter("ElementName", elementNameBrowseKontakt);

                    //  hier muß der immer aufgelistet Inhalt erzeugt werden
                    // LIST

                    dynamic response = requestHandler.Execute(request);
                    using (dynamic responseEnvelope = response)
                    {
                        bool hasErrors = false;
                        // Any message of type "Exception" discards the whole response, even if the
                        // response also carries data.
                        foreach (dynamic message in responseEnvelope.Messages)
                        {
                            if (message.MessageType == "Exception")
                            {
                                hasErrors = true;
                            }
                        }
                        if (!hasErrors)
                        {
                            // HasData false counts as a normal empty result and is only logged.
                            if (responseEnvelope.HasData)
                            {
                                this.lbStatus.Items.Add("Response has data");
                                this.ProcessKontakte(responseEnvelope);
                            }
                            else // all ok, but no data
                            {
                                this.lbStatus.Items.Add("Response has no data");
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        #region Enum definitions

        /// <summary>
        /// Values 0 to 2 match the image order in il_DatevKontaktTyp: contact, natural person,
        /// company.
        /// </summary>
        public enum TypDesAdressats
        {
            Kontakt = 0,
            NatürlichePerson = (Kontakt + 1),
            UnternehmenVereinigung = (NatürlichePerson + 1),
        }

        /// <summary>
        /// Integer codes read from Medium elements; ReadDetailsForKontakt compares only against
        /// Fax. No member has the value 4.
        /// </summary>
        public enum Medium
        {
            Telefon = 1,
            EMail = (Telefon + 1),
            Internet = (EMail + 1),
            Fax = 5,
            Sonstige = 6,
        }

        /// <summary>
        /// Each member reuses the Medium value of the same channel, so the two enums convert into
        /// each other by a plain cast; Geschäftsleitungstelefon shares 6 with Sonstige.
        /// </summary>
        public enum Verwendungszweck
        {
            StandardTelefon = (int)Medium.Telefon,
            StandardEMail = (int)Medium.EMail,
            StandardInternet = (int)Medium.Internet,
            StandardFax = (int)Medium.Fax,
            Geschäftsleitungstelefon = (int)Medium.Sonstige,
        }
        #endregion

        #region Eventhandler GUI 

        //
        // Event Handler: Listbox DatevFaxnummern
        //
        private void lbDatevFaxnummern_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected or the list was cleared; FaxNumber then
            // keeps its earlier value, and btnOK_Click re-reads the selection itself.
            int nummerRow = this.lbDatevFaxnummern.SelectedIndex;
            if (nummerRow != -1)
            {
                if (nummerRow <= this.lbDatevFaxnummern.Items.Count)
                {
                    // Spaces are stripped, so "12 34 56" becomes "123456"; a listed note stays in
                    // the string, so "12 34 56; (Zentrale)" becomes "123456;(Zentrale)".
                    this.FaxNumber = this.lbDatevFaxnummern.Items[nummerRow].ToString().Replace(" ", "");
                }
            }
        }

        //
        // Event Handler Cancel Button
        //
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel in the designer, and it is the form's
            // CancelButton, so Esc also takes this path.
            this.FaxNumber = "";
            this.FaxAdressat = "";
            Close();
        }

        //
        // Event Handler: Ok Button
        //
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Double-click and Enter in the fax list also end up here. Without a selected number,
            // a warning is shown and the form stays open so that another contact can be chosen.
            int nummerRow = this.lbDatevFaxnummern.SelectedIndex;
            if (nummerRow != -1)
            {
                if (nummerRow <= this.lbDatevFaxnummern.Items.Count)
                {
                    this.FaxNumber = this.lbDatevFaxnummern.Items[nummerRow].ToString().Replace(" ", "");
                    // Setting DialogResult to OK is what the caller checks before reading
                    // FaxNumber and FaxAdressat.
                    DialogResult = DialogResult.OK;
                    Close(); 
                    return;
                }
            }
            MessageBox.Show("Bei diesem Adressaten ist keine Fax-Nummer hinterlegt!", Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        

        //
        // Event Handler: Suchfilter wird abgearbeitet bei jeder Änderung
        //
        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            // Trimmed texts "*" and "*x" are ignored, and the grid keeps its previous result. For
            // example, "*" and "*m" change nothing, while "*mü" lists names containing "mü".
            if (this.tbSearch.Text.Trim().Length>0 && this.tbSearch.Text.Trim()[0] == '*' && this.tbSearch.Text.Trim().Length<3)
            {
                return;
            }
            FillListDgv(this.tbSearch.Text);
        }

        //
        // Event: Load Form
        //
        private void FormDatevSDDsearch_Load(object sender, EventArgs e)
        {
            this.toolTip1.SetToolTip(this.tbSearch, "Mit Zeichen * am Anfang des Suchtextes wird die Buchstabenfolge im Text gesucht");
            Cursor.Current = Cursors.WaitCursor;
            // The contact list loads off the UI thread. Load runs once per form, so RunWorkerAsync
            // never meets a busy worker here.
            this.backgroundWorkerSDD.RunWorkerAsync();
        }

        // Event-Handler DataError-Exception unterdrücken
        private void dgv_DatevAdressaten_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Having a handler replaces the grid's default error dialog, and ThrowException false
            // drops the error without rethrowing it.
            e.ThrowException = false;
        }

        //
        // Click auf Adressliste, um Detailinformation zu erhalten
        //
        private void dgv_DatevAdressaten_Click(object sender, EventArgs e)
        {
            // This handler is wired to both Click and SelectionChanged, so arrow keys and mouse
            // clicks both reload details. Clicking the row that is already selected sends the
            // detail request again.
            if (dgv_DatevAdressaten.SelectedRows.Count > 0)
            {
                if (dgv_DatevAdressaten.SelectedRows[0].Tag != null)
                {
                    ClassDatevSDDAdressat adr = (ClassDatevSDDAdressat)dgv_DatevAdressaten.SelectedRows[0].Tag;
                    this.FaxAdressat = adr.Name;
                    ReadDetailsForKontakt(adr.ID);
                }
            }
        }

        // F1 Hilfe
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Same path as in the constructor; ShowHelp opens the file at its default page, not at
            // topic HelpContext.
            string hlp = System.IO.Path.Combine(
              System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase),
              "ZallaZa.chm");
            Help.ShowHelp(this, hlp);
        }

        // DoubleClick
        private void lbDatevFaxnummern_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a fax number acts like the OK button.
            btnOK_Click(sender, e);
        }
        
        // Enter Key
        private void lbDatevFaxnummern_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // SuppressKeyPress keeps the Enter key from being processed further by the list
                // box.
                e.SuppressKeyPress = true;
                btnOK_Click(sender, e);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; the worker has no result value, because fillAdressaten
        /// writes straight into SDDAdressaten.
        /// </summary>
        private void backgroundWorkerSDD_DoWork(object sender, DoWorkEventArgs e)
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            fillAdressaten();
            Cursor.Current = cur;
        }

        /// <summary>
        /// Raised on the UI thread after IsBusy has turned false, so this FillListDgv call is not
        /// skipped and picks up any search text typed during loading.
        /// </summary>
        private void backgroundWorkerSDD_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FillListDgv(this.tbSearch.Text);
        }

        /// <summary>
        /// Re-filters the cached list with the current search text; no new request is sent.
        /// </summary>
        private void chkOnlyActive_CheckedChanged(object sender, EventArgs e)
        {
            FillListDgv(this.tbSearch.Text);
        }
        #endregion

        //
        // Standard Designer Code
        //
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components owns the image list and tooltip created with it, so disposing it releases
        /// them with the form.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDatevSDDsearch));
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.lbDatevBeziehungen = new System.Windows.Forms.ListBox();
            this.lbDatevFaxnummern = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.ListBox();
            this.lbl_GesamtListe = new System.Windows.Forms.Label();
            this.lbl_Beziehungen = new System.Windows.Forms.Label();
            this.lbl_Faxnummer = new System.Windows.Forms.Label();
            this.il_DatevKontaktTyp = new System.Windows.Forms.ImageList(this.components);
            this.dgv_DatevAdressaten = new System.Windows.Forms.DataGridView();
            this.chgName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chgAlias = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chgTyp = new System.Windows.Forms.DataGridViewImageColumn();
            this.lbl_SchnellSuche = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.btnHelp = new System.Windows.Forms.Button();
            this.chkOnlyActive = new System.Windows.Forms.CheckBox();
            this.backgroundWorkerSDD = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DatevAdressaten)).BeginInit();
            this.SuspendLayout();
            // 
            // tbSearch
            // 
            this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSearch.Location = new System.Drawing.Point(13, 31);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(304, 20);
            this.tbSearch.TabIndex = 0;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // lbDatevBeziehungen
            // 
            this.lbDatevBeziehungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDatevBeziehungen.FormattingEnabled = true;
            this.lbDatevBeziehungen.Location = new System.Drawing.Point(323, 80);
            this.lbDatevBeziehungen.Name = "lbDatevBeziehungen";
            this.lbDatevBeziehungen.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbDatevBeziehungen.Size = new System.Drawing.Size(303, 134);
            this.lbDatevBeziehungen.TabIndex = 3;
            this.lbDatevBeziehungen.Visible = false;
            // 
            // lbDatevFaxnummern
            // 
            this.lbDatevFaxnummern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDatevFaxnummern.FormattingEnabled = true;
            this.lbDatevFaxnummern.Location = new System.Drawing.Point(323, 103);
            this.lbDatevFaxnummern.Name = "lbDatevFaxnummern";
            this.lbDatevFaxnummern.Size = new System.Drawing.Size(303, 238);
            this.lbDatevFaxnummern.TabIndex = 4;
            this.lbDatevFaxnummern.SelectedIndexChanged += new System.EventHandler(this.lbDatevFaxnummern_SelectedIndexChanged);
            this.lbDatevFaxnummern.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbDatevFaxnummern_KeyDown);
            this.lbDatevFaxnummern.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbDatevFaxnummern_MouseDoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(323, 352);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(146, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Übernehmen";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(497, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(129, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbStatus.FormattingEnabled = true;
            this.lbStatus.Location = new System.Drawing.Point(15, 298);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(277, 43);
            this.lbStatus.TabIndex = 7;
            this.lbStatus.Visible = false;
            // 
            // lbl_GesamtListe
            // 
            this.lbl_GesamtListe.AutoSize = true;
            this.lbl_GesamtListe.Location = new System.Drawing.Point(12, 64);
            this.lbl_GesamtListe.Name = "lbl_GesamtListe";
            this.lbl_GesamtListe.Size = new System.Drawing.Size(135, 13);
            this.lbl_GesamtListe.TabIndex = 8;
            this.lbl_GesamtListe.Text = "Gesamtliste der Adressaten";
            // 
            // lbl_Beziehungen
            // 
            this.lbl_Beziehungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Beziehungen.AutoSize = true;
            this.lbl_Beziehungen.Location = new System.Drawing.Point(323, 64);
            this.lbl_Beziehungen.Name = "lbl_Beziehungen";
            this.lbl_Beziehungen.Size = new System.Drawing.Size(69, 13);
            this.lbl_Beziehungen.TabIndex = 9;
            this.lbl_Beziehungen.Text = "Beziehungen";
            this.lbl_Beziehungen.Visible = false;
            // 
            // lbl_Faxnummer
            // 
            this.lbl_Faxnummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Faxnummer.AutoSize = true;
            this.lbl_Faxnummer.Location = new System.Drawing.Point(320, 87);
            this.lbl_Faxnummer.Name = "lbl_Faxnummer";
            this.lbl_Faxnummer.Size = new System.Drawing.Size(115, 13);
            this.lbl_Faxnummer.TabIndex = 10;
            this.lbl_Faxnummer.Text = "Fax-Nummer (mit Notiz)";
            // 
            // il_DatevKontaktTyp
            // 
            this.il_DatevKontaktTyp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_DatevKontaktTyp.ImageStream")));
            this.il_DatevKontaktTyp.TransparentColor = System.Drawing.Color.Transparent;
            this.il_DatevKontaktTyp.Images.SetKeyName(0, "FI_Kontakt.ico");
            this.il_DatevKontaktTyp.Images.SetKeyName(1, "FI_natuerliche-Person.ico");
            this.il_DatevKontaktTyp.Images.SetKeyName(2, "FI_Unternehmen.ico");
            // 
            // dgv_DatevAdressaten
            // 
            this.dgv_DatevAdressaten.AllowUserToAddRows = false;
            this.dgv_DatevAdressaten.AllowUserToDeleteRows = false;
            this.dgv_DatevAdressaten.AllowUserToOrderColumns = true;
            this.dgv_DatevAdressaten.AllowUserToResizeRows = false;
            this.dgv_DatevAdressaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_DatevAdressaten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_DatevAdressaten.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chgName,
            this.chgAlias,
            this.chgTyp});
            this.dgv_DatevAdressaten.Location = new System.Drawing.Point(13, 80);
            this.dgv_DatevAdressaten.MultiSelect = false;
            this.dgv_DatevAdressaten.Name = "dgv_DatevAdressaten";
            this.dgv_DatevAdressaten.ReadOnly = true;
            this.dgv_DatevAdressaten.RowHeadersVisible = false;
            this.dgv_DatevAdressaten.RowTemplate.ReadOnly = true;
            this.dgv_DatevAdressaten.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_DatevAdressaten.ShowEditingIcon = false;
            this.dgv_DatevAdressaten.Size = new System.Drawing.Size(304, 261);
            this.dgv_DatevAdressaten.TabIndex = 11;
            this.dgv_DatevAdressaten.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DatevAdressaten_DataError);
            this.dgv_DatevAdressaten.SelectionChanged += new System.EventHandler(this.dgv_DatevAdressaten_Click);
            this.dgv_DatevAdressaten.Click += new System.EventHandler(this.dgv_DatevAdressaten_Click);
            // 
            // chgName
            // 
            this.chgName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.chgName.HeaderText = "Name";
            this.chgName.Name = "chgName";
            this.chgName.ReadOnly = true;
            // 
            // chgAlias
            // 
            this.chgAlias.HeaderText = "Alias";
            this.chgAlias.Name = "chgAlias";
            this.chgAlias.ReadOnly = true;
            this.chgAlias.Visible = false;
            this.chgAlias.Width = 80;
            // 
            // chgTyp
            // 
            this.chgTyp.Description = "Adresstyp";
            this.chgTyp.HeaderText = "Typ";
            this.chgTyp.Name = "chgTyp";
            this.chgTyp.ReadOnly = true;
            this.chgTyp.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.chgTyp.Width = 40;
            // 
            // lbl_SchnellSuche
            // 
            this.lbl_SchnellSuche.AutoSize = true;
            this.lbl_SchnellSuche.Location = new System.Drawing.Point(12, 15);
            this.lbl_SchnellSuche.Name = "lbl_SchnellSuche";
            this.lbl_SchnellSuche.Size = new System.Drawing.Size(71, 13);
            this.lbl_SchnellSuche.TabIndex = 12;
            this.lbl_SchnellSuche.Text = "Schnellsuche";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Image = global::ZallaZa.Properties.Resources.FI_Hilfe_16x16;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new System.Drawing.Point(13, 352);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(90, 23);
            this.btnHelp.TabIndex = 13;
            this.btnHelp.Text = "&Hilfe";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // chkOnlyActive
            // 
            this.chkOnlyActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkOnlyActive.AutoSize = true;
            this.chkOnlyActive.Checked = true;
            this.chkOnlyActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOnlyActive.Location = new System.Drawing.Point(323, 31);
            this.chkOnlyActive.Name = "chkOnlyActive";
            this.chkOnlyActive.Size = new System.Drawing.Size(121, 17);
            this.chkOnlyActive.TabIndex = 14;
            this.chkOnlyActive.Text = "Nur aktive Kontakte";
            this.chkOnlyActive.UseVisualStyleBackColor = true;
            this.chkOnlyActive.CheckedChanged += new System.EventHandler(this.chkOnlyActive_CheckedChanged);
            // 
            // backgroundWorkerSDD
            // 
            this.backgroundWorkerSDD.WorkerReportsProgress = true;
            this.backgroundWorkerSDD.WorkerSupportsCancellation = true;
            this.backgroundWorkerSDD.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSDD_DoWork);
            this.backgroundWorkerSDD.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSDD_RunWorkerCompleted);
            // 
            // FormDatevSDDsearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(642, 387);
            this.Controls.Add(this.chkOnlyActive);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lbl_SchnellSuche);
            this.Controls.Add(this.lbl_Faxnummer);
            this.Controls.Add(this.lbl_Beziehungen);
            this.Controls.Add(this.lbl_GesamtListe);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbDatevFaxnummern);
            this.Controls.Add(this.lbDatevBeziehungen);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.dgv_DatevAdressaten);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(320, 316);
            this.Name = "FormDatevSDDsearch";
            this.Text = "ZallaZa - DATEV Stammdaten Suche";
            this.Load += new System.EventHandler(this.FormDatevSDDsearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DatevAdressaten)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox tbSearch;
        private ListBox lbDatevBeziehungen;
        private ListBox lbDatevFaxnummern;
        private Button btnOK;
        private Button btnCancel;
        private ListBox lbStatus;
        private Label lbl_GesamtListe;
        private Label lbl_Beziehungen;
        private Label lbl_Faxnummer;
        /// <summary>
        /// The image order must match the contact Typ values, because FillListDgv indexes this list
        /// with Typ directly.
        /// </summary>
        private ImageList il_DatevKontaktTyp;
        private DataGridView dgv_DatevAdressaten;
        private Label lbl_SchnellSuche;
        private DataGridViewTextBoxColumn chgName;
        private DataGridViewTextBoxColumn chgAlias;
        private DataGridViewImageColumn chgTyp;
        private HelpProvider helpProvider1;
        private Button btnHelp;
        private CheckBox chkOnlyActive;
        private BackgroundWorker backgroundWorkerSDD;
        private ToolTip toolTip1;
    }
}
