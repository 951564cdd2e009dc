/*
 * Main window of a fax sender. It takes a fax file path and options from the command line, reads
 * settings from the registry and keeps them there, and uploads the fax as a multipart HTTP POST to
 * a primary server, falling back to an alternate one. The constructor loads per-user settings over
 * machine-wide defaults, builds the static SFFArchiv list from the registry and the archive
 * folder, and binds it and the history lists to the controls. It then parses the arguments and, if
 * enough data is present, sends at once and ends the process before the window appears. Otherwise
 * btnFaxSend_Click validates the input and calls FaxSend, which calls Config_From_Form, then
 * CreateFormField, then HttpUploadFile; the checked archive files are appended to the upload after
 * the fax. Index 0 of each history list is read as the current value, and Save runs before every
 * normal exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Net;	// DNS Lookup
using System.Globalization;
using System.IO;  // Stream, StreamReader, StreamWriter, Filestream, FileInfo ...
using System.Diagnostics; // Process
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Principal;

namespace ZallaZa
{
	/// <summary>
	/// Main form for sending a fax.
	/// </summary>
	public class FormMain : Form
	{
		/// <summary>
		/// Set in the constructor so that other classes can reach the single window; it is null
		/// until the constructor has started.
		/// </summary>
		static public FormMain me = null;
		/// <summary>
		/// Raw arguments from the last GetParams call; index 0 holds the program path, which the
		/// parser skips.
		/// </summary>
		static private string[] parms;
		/// <summary>
		/// Path of the fax file given on the command line; the file is deleted after a successful
		/// send, on close, or when the setup dialog is cancelled, but only when the path is longer
		/// than four characters and the file exists.
		/// </summary>
		public string ParamSFFFile = null;
		/// <summary>
		/// Set only by a /N: or -N: argument; the constructor sends without user interaction only
		/// when this value is at least two characters long.
		/// </summary>
		public string ParamNumber = null;
		private string ParamHeadline = null;
		private string ParamStationid = null;
		private string ParamDate = null; // in Format yyyyMMdd
		private string ParamTime = null; // in Format HHmm
		/// <summary>
		/// Filled by /R:; the same value is put into nudRetries, and Config_From_Form later copies
		/// it from there into Repeats.
		/// </summary>
		private int ParamRetries;

		private const string userRoot = "HKEY_CURRENT_USER";
		private const string allusersRoot = "HKEY_USERS";

		/// <summary>
		/// Relative path used with RegistryKey calls under the current user, and also opened below
		/// HKEY_USERS\.DEFAULT to read machine-wide defaults.
		/// </summary>
		private const string subkey = @"Software\NORNEFEN\ZallaZa";
		/// <summary>
		/// Registry.SetValue needs the full path including the root name, so the root is joined to
		/// subkey here.
		/// </summary>
		private const string keyName = userRoot + "\\" + subkey;

        /// <summary>
        /// Each value under this key maps an archive entry's display name to its file path; value
        /// names are unique, so two entries with equal names share one value.
        /// </summary>
        static private string ArchivKey = @"Software\NORNEFEN\ZallaZa\Archive";
        /// <summary>
        /// Passed unchanged to both ProtectedData.Protect and Unprotect; a stored PasswordB blob
        /// only decrypts with the same bytes, so changing this array makes saved passwords
        /// unreadable.
        /// </summary>
        static private byte[] s_aditionalEntropy = { 0, 0, 0, 0, 0 }; // entropy placeholder
        /// <summary>
        /// Applied when GetParams puts an entry on top of a history list: with ten entries present,
        /// inserting one more at index 0 removes the entry pushed to index 10.
        /// </summary>
        private const int MAX_HISTORY = 10;

        /// <summary>
        /// Prefix for lines added to lbError: day/month/year, time with seconds, then a dash and a
        /// space.
        /// </summary>
        private const string ErrorTimeFormat = @"dd/MM/yyyy HH:mm:ss - ";

        // Public Printer name
        public static string PrinterName = "IxmeZa Fax";
        /// <summary>
        /// Label of the server being tried; FaxSend sets it to a timestamped text with the URL, and
        /// HttpUploadFile writes it to lbError ahead of its own failure messages.
        /// </summary>
        private string aktFaxServer = "Fax-Server";

		/// <summary>
		/// Static so that copy2Archive and addArchiveItem, which other classes call, add to the
		/// same list that cbAnlagen is bound to; the order of this list is the order in which
		/// archive files are uploaded and previewed.
		/// </summary>
		static private BindingList<ClassSFFArchiv> SFFArchiv;
		/// <summary>
		/// Destination, Email, Headline and StationID are history lists bound to the combo boxes,
		/// most recent first; CreateFormField reads index 0 of each as the value to send.
		/// </summary>
		private BindingList<string> Destination;
		private BindingList<string> Email;
		private BindingList<string> Headline;
		private BindingList<string> StationID;

		private string HTTPServer = null;
		private string AltHTTPServer = null;
		private string Username = null;
		private string Subject = null;
		private string Identification = null;
		private string LocalInternational = null;
		private string InternationalPrefix = null;
		private string WebURL = null;
		private string ThisComputer = null;
		private string ThisUser = null;
		private string myGuid = null;
		/// <summary>
		/// Deferred send time as a 14-character yyyyMMddHHmmss string, or empty when cbDeferred is
		/// unchecked; sent as the Deferred form field.
		/// </summary>
		private string Delayed = null;
		/// <summary>
		/// Index into cbWebInterface: 0 never opens WebURL, 1 opens it when the window is shown, 2
		/// opens it after a successful send.
		/// </summary>
		private int WebInterface;
		private bool InsertZero;
		private bool RemoveInternational;
		private bool RemoveZero;
		private bool MakeCanonic;
		/// <summary>
		/// Password bytes as returned by Encrypt and stored in the registry; an empty array means
		/// no password is stored.
		/// </summary>
		private byte[] PasswordB;
		private int Repeats;

		// Die HTTP Parameter als NameValueCollection
        private System.Collections.Specialized.NameValueCollection formData = null;

		/// <summary>
		/// Read from the machine-wide key; when true the constructor relabels and hides some
		/// controls, and CheckForAssistent also requires a password.
		/// </summary>
		bool datev = false;
		/// <summary>
		/// Check states keyed by ArchivFilename, taken before the archive list is reordered, shrunk
		/// or reloaded and reapplied afterwards, because row positions change but file paths do
		/// not.
		/// </summary>
		private SortedList<string, bool> cbAnlagCheckedBackup = null;
		FormOlFaxSelect OutlookContacts = null;

        /// <summary>
        /// Which image the record button shows on the next timer tick; flipped on every tick.
        /// </summary>
        private bool bLastBlink = false;
        /// <summary>
        /// Help topic id of the selected tab, kept up to date by tcMain_SelectedIndexChanged.
        /// </summary>
        private string HelpContext = "6";
        private string MessageTitle = Resource.IDS_TITLE;
        /// <summary>
        /// Set by checkSubjectEqualNumber when the subject still shows the addressee part of the
        /// current number, so that the next cbNumber_TextChanged may replace it; cleared on every
        /// text change.
        /// </summary>
        private bool bFlagOverwriteSubject = false;


		/// <summary>
		/// Saves whether each archive row is checked, keyed by file path; SortedList.Add throws
		/// ArgumentException if two entries share the same ArchivFilename.
		/// </summary>
		private void cbAnlagBackupCheckState()
		{
			// A new list replaces any backup that has not been restored yet.
			cbAnlagCheckedBackup = new SortedList<string, bool>(SFFArchiv.Count);
			for (int i = 0; i < SFFArchiv.Count; i++)
				cbAnlagCheckedBackup.Add(SFFArchiv[i].ArchivFilename, cbAnlagen.GetItemChecked(i));
		}

		/// <summary>
		/// Reapplies the saved checks by file path. Rows whose path is not in the backup, such as
		/// files found during a reload, get SetNewChecked. Without a prior backup it does nothing,
		/// and the backup is dropped afterwards, so a second call changes nothing.
		/// </summary>
		private void cbAnlagRestoreCheckState(bool SetNewChecked = false)
		{
			if (cbAnlagCheckedBackup != null)
			{
				for (int i = 0; i < SFFArchiv.Count; i++)
				{
					// IndexOfKey returns -1 for a path that was not in the list when the backup
					// was taken.
					int idx = cbAnlagCheckedBackup.IndexOfKey(SFFArchiv[i].ArchivFilename);
					if (idx != -1)
						cbAnlagen.SetItemChecked(i, cbAnlagCheckedBackup.Values[idx]);
					else cbAnlagen.SetItemChecked(i, SetNewChecked);
				}
				cbAnlagCheckedBackup.Clear();
				cbAnlagCheckedBackup = null;
			}
		}


		/// <summary>
		/// Initialize Form and Components and read Parameters 
		/// </summary>
		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Set first so that code called during the rest of construction can already reach the
            // form.
            FormMain.me = this;

            // Ist Outlook installiert?
            if (CheckOutlook())
                OutlookContacts = new FormOlFaxSelect();

			// Help initialisieren
            string HelpFile = Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase), "ZallaZa.chm");
            // The help file is expected in the program directory; btnHelp_Click builds the same
            // path again.
            helpProvider1.HelpNamespace = HelpFile;

            // Help-Links installieren
			helpProvider1.SetHelpNavigator(cbNumber, HelpNavigator.TopicId);
			// All four controls open the topic whose id HelpContext holds at this point, which is
			// "6".
			helpProvider1.SetHelpKeyword(cbNumber, HelpContext);

			helpProvider1.SetHelpNavigator(cbAnlagen, HelpNavigator.TopicId);
			helpProvider1.SetHelpKeyword(cbAnlagen, HelpContext);

			helpProvider1.SetHelpNavigator(tbSubject, HelpNavigator.TopicId);
			helpProvider1.SetHelpKeyword(tbSubject, HelpContext);

			helpProvider1.SetHelpNavigator(cbEmail, HelpNavigator.TopicId);
			helpProvider1.SetHelpKeyword(cbEmail, HelpContext);

			// Registry read
			Config_Read_Registry();
            // "shared" ArchivList read 'CurrentUser'
            Config_Read_ArchivList();
            // datev is only known after Config_Read_Registry, which also creates the history lists
            // that Config_To_Form binds; Config_Read_Registry throws when the machine-wide key is
            // missing, so construction fails before any window appears.
            if (datev)
			{
                this.Text = MessageTitle;
				// Hide
                labelBenutzerName.Text = "IxmeZa-Benutzername";
                labelPassword.Text = "IxmeZa-Passwort";
				labelMSN.Visible = false;
				tbMSN.Visible = false;
				lblStationId.Visible = false;
				cbStationId.Visible = false;
				cbStationIdClear.Visible = false;
				gbFaxHandling.Visible = false;
			}

			// read to Form
			Config_To_Form();

			// Runs after Config_To_Form because it writes into the bound combo boxes and into the
			// history lists, which must already exist and be bound.
			int iRet = GetParams();
			if (iRet == 0)
            {
				// A path of four characters or fewer counts as no file; settings are saved and the
				// process ends before the window is ever shown.
				if ((ParamSFFFile == null) || (ParamSFFFile.Length <= 4))
                {
                    // Wo ist die Datei? Ohne Datei kann nix versendet werden!
                    MessageBox.Show("Es wurde kein Fax-Dokument übergeben!", MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Save();
					Environment.Exit(0);
				}
			}

			// Send Fax
			if (iRet == 0 && ParamNumber != null && HTTPServer != null && Username != null && PasswordB != null && ParamNumber.Length >= 2 && HTTPServer.Length > 7 && Username.Length >= 0 && PasswordB.Length != 0)
			{
				// Reached only when the command line gave a number of at least two characters,
				// HTTPServer is longer than seven characters and a password is stored; the fax
				// then goes out from inside the constructor.
				if (FaxSend() == 1)
				{
                    // erfolgreich versandt
					Save();
                    // Mode 2 opens the configured web page only after a successful send.
                    OpenWebInterface(2);

                    if ((ParamSFFFile != null) && (ParamSFFFile.Length > 4) && File.Exists(ParamSFFFile))
                    {
                        // Stationsdatei im temp löschen..
                        try
                        {
                            // A failed delete is ignored; the process exits either way.
                            File.Delete(ParamSFFFile);
                        }
                        catch (Exception) { }
                    }
					// Environment.Exit ends the process inside the constructor, so the window
					// never shows and FormClosed never runs; that is why Save is called explicitly
					// beforehand.
					Environment.Exit(0);
				}
                else
                {
                    // On failure the window opens on the status tab so that the logged errors are
                    // visible at once.
                    if (lbError.Items.Count > 0)
                        tcMain.SelectedTab = tabPageStatus;
                }
            } // Send Fax

			if (iRet == 1)
			{
				Save();
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Retrieve Parameters from command line (if exist) and put them to form
		/// </summary>
		private int GetParams()
		{
			// Invariant culture makes the date and time arguments parse the same under every
			// system locale.
			CultureInfo ci = CultureInfo.InvariantCulture;

			int iRet = 0;
			// Element 0 is the program path; the counter below skips it.
			parms = System.Environment.GetCommandLineArgs();
			string opt;

			int i = 0;

			foreach (string s in parms)
			{
				i++;
				// Only the first three characters are upper-cased and compared, so "/n:", "/N:"
				// and "-N:" all match; arguments shorter than three characters are compared whole.
				opt = s.Substring(0, Math.Min(3, s.Length)).ToUpper();
				if (i > 1)
				{
					if (opt.StartsWith("/N:") || opt.StartsWith("-N:"))
					{  // Fax Number
						// Everything after the three-character prefix is the value; for example
						// "/N:0301234" gives "0301234".
						ParamNumber = s.Substring(3);
                        cbNumber.Text = ParamNumber;
                        // Fax-History

                        if (cbNumber.Text.Trim().Length > 0)
                        {
                            // Moves the number to the top of the history: a new number is inserted
                            // at index 0 and the list is cut to MAX_HISTORY, while a known one is
                            // removed and reinserted at index 0 so that it never appears twice.
                            if (Destination.IndexOf(cbNumber.Text.Trim()) < 0)
                            {
                                Destination.Insert(0, cbNumber.Text.Trim());
                                if (Destination.Count > MAX_HISTORY)
                                    Destination.RemoveAt(MAX_HISTORY);
                                // Selecting index 0 keeps the combo box on the entry that was just
                                // put on top.
                                cbNumber.SelectedIndex = 0;
                            }
                            else
                            {
                                Destination.Remove(cbNumber.Text.Trim());
                                Destination.Insert(0, ParamNumber.Trim());
                                cbNumber.SelectedIndex = 0;
                                cbNumber.Text = ParamNumber.Trim();
                            }
                        }
					}
					else
					if (opt.StartsWith("/H:") || opt.StartsWith("-H:"))
					{  // Headline
						ParamHeadline = s.Substring(3);
                        cbHeadline.Text = ParamHeadline;

                        // Fax-History
                        if (cbHeadline.Text.Trim().Length > 0)
                        {
                            // Same most-recent-first update as for the number; a known headline is
                            // moved to the front instead of being added again.
                            if (Headline.IndexOf(cbHeadline.Text.Trim()) < 0)
                            {
                                Headline.Insert(0, cbHeadline.Text.Trim());
                                if (Headline.Count > MAX_HISTORY)
                                    Headline.RemoveAt(MAX_HISTORY);
                                cbHeadline.SelectedIndex = 0;
                            }
                            else
                            {
                                Headline.Remove(cbHeadline.Text.Trim());
                                Headline.Insert(0, ParamHeadline.Trim());
                                cbHeadline.Text = Headline[0];
                            }
                        }
					}
					else
					if (opt.StartsWith("/I:") || opt.StartsWith("-I:"))
					{  // Stationid
						ParamStationid = s.Substring(3);
                        cbStationId.Text = ParamStationid;
                        // Fax-History
                        if (cbStationId.Text.Trim().Length > 0)
                        {
                            // Same most-recent-first update for the station id, with the list cut
                            // to MAX_HISTORY on insert.
                            if (StationID.IndexOf(cbStationId.Text.Trim()) < 0)
                            {
                                StationID.Insert(0, cbStationId.Text.Trim());
                                if (StationID.Count > MAX_HISTORY)
                                    StationID.RemoveAt(MAX_HISTORY);
                                cbStationId.SelectedIndex = 0;
                            }
                            else
                            {
                                StationID.Remove(cbStationId.Text.Trim());
                                StationID.Insert(0, ParamStationid.Trim());
                                cbStationId.SelectedIndex = 0;
                            }
                        }
					}
					else
					if (opt.StartsWith("/R:") || opt.StartsWith("-R:"))
					{  // repeats
						try
                        {
							// Convert.ToInt16 throws for text that is not a number, and nudRetries
							// throws for values outside its Minimum and Maximum; both are
							// swallowed and the control keeps its previous value.
							ParamRetries = Convert.ToInt16(s.Substring(3).Trim());
							nudRetries.Value = ParamRetries;
						}
						catch
						{ }
					}
					else
					if (opt.StartsWith("/D:") || (opt.StartsWith("-D:") && (s.Length > 4)))
					{  // ParamDate yyyyMMdd
						try
                        {
							ParamDate = s.Substring(3);
							// Exactly eight digits in yyyyMMdd form are accepted; on any parse
							// failure ParamDate becomes empty and dtDate keeps its value.
							dtDate.Value = DateTime.ParseExact(ParamDate, "yyyyMMdd", ci).Date;
						}
						catch (Exception)
						{
							ParamDate = "";
						}
					}
					else
					if (opt.StartsWith("/T:") || (opt.StartsWith("-T:") && (s.Length > 4)))
					{  // ParamTime HHmm
						try
                        {
							ParamTime = s.Substring(3);
							// ParseExact with HHmm returns today's date with the given time, for
							// example "0930" gives 09:30; dtTime shows only the time part.
							dtTime.Value = DateTime.ParseExact(ParamTime, "HHmm", ci);
						}
						catch (Exception)
						{
							ParamTime = "";
						}
					}
					else
					if (opt.StartsWith("/P:") || opt.StartsWith("-P:"))
					{
					}
					else
					if (opt.StartsWith("-") || opt.StartsWith("/"))
					{
						try
                        {
							// Any other argument starting with a dash or slash is accepted and
							// ignored; the parsed number is not stored.
							int x = Convert.ToInt16(s.Substring(1).Trim());
						}
						catch
						{ }
					}
					else
					{   // Faxdatei
                        // An argument without a leading dash or slash is taken as the fax file; if
                        // several are given, the last one wins.
                        ParamSFFFile = s;
					}
				}
			}
			return iRet;
		}

		// check GetTEFAXPathExe
		protected string GetTEFAXPathExe()
		{
            // Reads the default value of a key under HKEY_LOCAL_MACHINE; Registry.GetValue returns
            // null when the key does not exist.
            return ((string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\NORNEFEN\TEFAX\exec", "", 1));
		}

        // Check For Outlook installed
        private bool CheckOutlook()
        { // Outlook ist installiert?
            // Looks for the App Paths registration of the executable; any exception counts as not
            // installed.
            bool found = false;
            try
            {
                RegistryKey outlook = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\OUTLOOK.EXE", RegistryKeyPermissionCheck.ReadSubTree);
                if (outlook != null)
                {
                    // If the key has no default value, GetValue returns null and .Length throws;
                    // the catch below turns that into false.
                    if (((string)outlook.GetValue("")).Length > 0)
                        found = true;
                }
            }
            catch (Exception) { }

            return found;
        }

        private bool CheckDatevSDDRegistry()
        {
            // Returns true only when both the component key and its plug-in subkey exist; registry
            // errors give false.
            bool found = false;

            string ComponentCode = "K0005003";
            try
            {
                RegistryKey datevSDD = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DATEVeG\Components\" + ComponentCode, RegistryKeyPermissionCheck.ReadSubTree);
                if (datevSDD != null)
                {
                    RegistryKey datevsddAPI = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DATEVeG\Components\" + ComponentCode + "\\Versions\\1.0\\AdditionalInfos\\ConfigDB\\PlugIns\\Datev.Sdd.Data.ClientPlugIn", RegistryKeyPermissionCheck.ReadSubTree);
                    if (datevsddAPI != null)
                    {
                        found = true;
                        datevsddAPI.Close();
                    }
                    datevSDD.Close();
                }
            }
            catch (Exception) { }


            return found;
        }

		/// <summary>
		/// Write Settings to Registry
		/// </summary>
		private void Config_Write_Registry()
		{
            // User - Settings
            //
			Registry.SetValue(keyName, "Username", Identification);
			// Written as a binary value; Config_From_Form has already re-encrypted it if the user
			// typed a new password.
			Registry.SetValue(keyName, "PasswordB", PasswordB);

            // Erst leere Nummern aus den Listenboxen raus: (Comparer geht irgendwie nicht?)
            string[] s_tmp = Destination.Where((dest) => dest.Trim().Length > 0).ToArray();
            // Blank entries are dropped, so a list that holds only whitespace is stored as an
            // empty multi-string value.
            Registry.SetValue(keyName, "DialedNums", s_tmp);

            s_tmp = Email.Where((dest) => dest.Trim().Length > 0).ToArray();
			Registry.SetValue(keyName, "Email", s_tmp);
            
            s_tmp = Headline.Where((dest) => dest.Trim().Length > 0).ToArray();
			Registry.SetValue(keyName, "Headlines", s_tmp);

            s_tmp = StationID.Where((dest) => dest.Trim().Length > 0).ToArray();
            Registry.SetValue(keyName, "StationIDs", s_tmp);

			// The registry value "Identification" holds the Username field and "Username" holds
			// Identification; Config_Read_Registry reads with the same crossed mapping, so both
			// sides must change together.
			Registry.SetValue(keyName, "Identification", Username);
			Registry.SetValue(keyName, "AltHTTPServer", AltHTTPServer);
			Registry.SetValue(keyName, "HTTPServer", HTTPServer);
			// Booleans are stored as DWORD values; Config_Read_Registry turns them back into bool
			// with Convert.ToBoolean.
			Registry.SetValue(keyName, "InsertZero", InsertZero, RegistryValueKind.DWord);
			Registry.SetValue(keyName, "RemoveInternational", RemoveInternational, RegistryValueKind.DWord);
			Registry.SetValue(keyName, "RemoveZero", RemoveZero, RegistryValueKind.DWord);
			Registry.SetValue(keyName, "MakeCanonic", MakeCanonic, RegistryValueKind.DWord);
			Registry.SetValue(keyName, "LocalInternational", LocalInternational);
			Registry.SetValue(keyName, "InternationalPrefix", InternationalPrefix);
			// The index chosen in cbWebInterface, stored as an int and cast back to int when read.
			Registry.SetValue(keyName, "WebInterface", WebInterface, RegistryValueKind.DWord);
			Registry.SetValue(keyName, "WebURL", WebURL, RegistryValueKind.String);
			Registry.SetValue(keyName, "Delayed", Delayed, RegistryValueKind.String);
			// Repeats comes from nudRetries through Config_From_Form.
			Registry.SetValue(keyName, "Repeats", Repeats, RegistryValueKind.DWord);
            // könnte theoretisch in "ArchivList" oder noch besser einer übergreifenden "globale Einstellungen" liegen..
            // globale Einstellungen:
            Registry.SetValue(keyName, "printerName", PrinterName, RegistryValueKind.String);
        }


        /// <summary>
        /// Rebuilds the static archive list in three steps. Registry entries whose file still
        /// exists are kept in value order, .sff files in the archive folder that no entry points to
        /// are appended, and if anything was dropped or added the list is written back. A new list
        /// object replaces the old one, so a control bound to the old list has to be rebound.
        /// </summary>
        public static void Config_Read_ArchivList()
        { // read Archivlist
            // CreateSubKey opens the key or creates it empty, so on first use the loop below
            // simply finds no values.
            RegistryKey archivlistkey = Registry.CurrentUser.CreateSubKey(ArchivKey, RegistryKeyPermissionCheck.ReadSubTree);

            bool ArchivWriteBackConfig = false;
            SFFArchiv = new BindingList<ClassSFFArchiv>();

            foreach (string ValueName in archivlistkey.GetValueNames())
            {
                ClassSFFArchiv aktSFFArchiv = new ClassSFFArchiv();
                aktSFFArchiv.ArchivName = ValueName;
                // Entries whose file no longer exists are left out, and the write-back then
                // removes them from the registry as well.
                aktSFFArchiv.ArchivFilename = archivlistkey.GetValue(ValueName).ToString();
                if (File.Exists(aktSFFArchiv.ArchivFilename))
                    SFFArchiv.Add(aktSFFArchiv);
                else ArchivWriteBackConfig = true;
            }
            archivlistkey.Close();

            // Faxarchiv folder/SFF Import
            string ArchivPath = Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString(), @"NORNEFEN\Faxarchive\");
            // The folder lies under the current user's roaming application data; if it does not
            // exist, only the registry entries count.
            if (Directory.Exists(ArchivPath))
            {   // .../NORNEFEN/Faxarchive/*.SFF
                String[] ArchivFiles = Directory.GetFiles(ArchivPath, "*.sff");
                Boolean FileInList;
                foreach (String strArchivFile in ArchivFiles)
                {
                    FileInList = false;
                    // Compares full paths without regard to case, so a file that is already listed
                    // under any spelling of its path is not added a second time.
                    foreach (ClassSFFArchiv item in SFFArchiv)
                    {
                        // full paths: Mono joins the folder and the file with '/' after the '\'
                        FileInList = Path.GetFullPath(item.ArchivFilename).Equals(Path.GetFullPath(strArchivFile), StringComparison.CurrentCultureIgnoreCase);
                        if (FileInList)
                            break;
                    }
                    // Neue Datei in Ordner gefunden..
                    if (!FileInList)
                    {   // in Archivliste aufnehmen
                        // New files get a generated display name, see addArchiveItem.
                        addArchiveItem(strArchivFile);
                        ArchivWriteBackConfig = true;
                    }
                }
            }
            // write back changed archivlist
            if (ArchivWriteBackConfig)
				Config_Write_ArchivList();
		}

        /// <summary>
        /// Call from DragDropPrint to copy files from Winspool folder to Archive (Called/used from AnalyzeJob class)
        /// </summary>
        /// <param name="Filename"></param>
        public static void copy2Archive(String Filename)
        {
            // Copies the file into the archive folder, creating the folder if needed, under the
            // same base name with the extension .sff; an existing file of that name is
            // overwritten. Only the in-memory list gets the entry; the registry follows at the
            // next Config_Write_ArchivList.
            string archFilename = Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString(), @"NORNEFEN\Faxarchive\" );
            if (!Directory.Exists(archFilename))
                Directory.CreateDirectory(archFilename);
            // For example "C:\spool\job17.tmp" becomes "<archive folder>\job17.sff".
            archFilename = archFilename + Path.GetFileNameWithoutExtension(Filename) + ".sff";
            File.Copy(Filename, archFilename, true);
            addArchiveItem(archFilename);
            // Archivlisten sollen durch neue Anlagen Funktionalität nur in der GUI ergänzt Datenschicht werden
        }

        /// <summary>
        /// Adds an entry to the in-memory list only, without checking for duplicates and without
        /// touching the registry.
        /// </summary>
        public static void addArchiveItem(String Filename)
        {
            ClassSFFArchiv aktSFF = new ClassSFFArchiv();
            // The display name is derived from the file name, for example "C:\x\scan.sff" gives
            // "Anlage (scan)".
            aktSFF.ArchivName = "Anlage (" + Path.GetFileNameWithoutExtension(Filename) + ")";
            aktSFF.ArchivFilename = Filename;
            SFFArchiv.Add(aktSFF);
        }

		//* write ArchivList RemoveOnly anywhere in HKCU's readwrite Archiv
		public static void Config_Write_ArchivList()
		{
            // Beim letzen Fax im Archiv kann man sonst die Archivänderung nicht mehr zurücksichern
            // Erst die regulen Anlagen löschen.. (falls noch nicht erfolgt)
            RegistryKey upgradekey;
            // Deleting the whole Archive key first makes the registry mirror the list exactly,
            // removals included; DeleteSubKey throws when the key is missing or has subkeys, and
            // that is ignored.
            try
            {
                upgradekey = Registry.CurrentUser.CreateSubKey(subkey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                upgradekey.DeleteSubKey("Archive");

            }
            catch (Exception) { }

			// upgrade Archive
            try
            {
                // Recreated and filled in list order; entries with equal ArchivName collapse into
                // one value holding the later path. Every failure here is swallowed, so the key
                // can end up partly written without any message.
                RegistryKey archivlist = Registry.CurrentUser.CreateSubKey(ArchivKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                foreach (ClassSFFArchiv item in SFFArchiv)
                    archivlist.SetValue(item.ArchivName, item.ArchivFilename, RegistryValueKind.String);
                archivlist.Close();
            }
            catch (Exception) { }
        }

		/// <summary>
		/// Read Settings from Registry
		/// </summary>
		private void Config_Read_Registry()
		{
			// Machine-wide defaults come from HKEY_USERS\.DEFAULT; if the key below it is missing,
			// the check after this throws and the form cannot be built.
			RegistryKey datevkey = Registry.Users.OpenSubKey(@".DEFAULT", RegistryKeyPermissionCheck.ReadSubTree);
			datevkey = datevkey.OpenSubKey(subkey);

            if (datevkey == null)
            {
                throw new ArgumentNullException("\r\nHKU\\.DEFAULT\\Software\\NORNEFEN\\ZallaZa existiert nicht.\r\nIxmeZa Fax Klient ist nicht vollständig installiert.\r\n");
            }

			// CreateSubKey creates the per-user key on first run, so every GetValue below then
			// falls back to its default.
			RegistryKey mykey = Registry.CurrentUser.CreateSubKey(@subkey, RegistryKeyPermissionCheck.ReadWriteSubTree);

			// NUTZER-Einstellungen ( erst einmal )
            Identification = (string)mykey.GetValue("Username", "");
			// A missing password becomes an empty array, which Decrypt and the unattended-send
			// check treat as no password.
			PasswordB = (byte[])mykey.GetValue("PasswordB", new byte[0]);
			Username = (string)mykey.GetValue("Identification", "");

			//-----------------------------------------------------------------------------------
			// Listen (Default aus DATEV und dann ggf mit eigener Liste überschreiben
			string[] DR;
            // The single-blank default is filtered out below, so a missing value yields an empty
            // list.
            DR = (string[])mykey.GetValue("DialedNums", new string[] { " " });

			Destination = new BindingList<string>();
            if (DR != null)
                foreach (string item in DR)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                        Destination.Add(item);
                }

            DR = (string[])mykey.GetValue("Email", new string[] { " " });
			Email = new BindingList<string>();
            if (DR != null)
                foreach (string item in DR)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                        Email.Add(item); ;
                }

			if (datevkey != null)
			{
				// A missing value or DWORD 0 reads as false.
				datev = Convert.ToBoolean(datevkey.GetValue("datev", 0));
			}

            // Headlines fall back in layers: a single blank first, then the machine-wide list,
            // then the per-user list; the highest level that has the value wins. StationIDs below
            // follow the same pattern.
            DR = new string[] { " " };
            if (datevkey != null)
                DR = (string[])datevkey.GetValue("Headlines", new string[] { " " });
            DR = (string[])mykey.GetValue("Headlines", DR);
            Headline = new BindingList<string>();
            if (DR != null)
                foreach (string item in DR)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                        Headline.Add(item);
                }

            string[] dtDR = (string[])datevkey.GetValue("StationIDs", new string[] { " " });
            DR = (string[])mykey.GetValue("StationIDs", dtDR);
            StationID = new BindingList<string>();
            if (DR != null)
                foreach (string item in DR)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                        StationID.Add(item);
                }


			// Datevdaten
            String dtAltHTTPServer = (string)datevkey.GetValue("AltHTTPServer", "");
            // Machine-wide values only serve as defaults for the per-user values read below; the
            // four number-filter booleans default to on when neither level has them.
            String dtHTTPServer = (string)datevkey.GetValue("HTTPServer", "");
            bool dtInsertZero = Convert.ToBoolean(datevkey.GetValue("InsertZero", 1));
            bool dtRemoveInternational = Convert.ToBoolean(datevkey.GetValue("RemoveInternational", 1));
            bool dtRemoveZero = Convert.ToBoolean(datevkey.GetValue("RemoveZero", 1));
            bool dtMakeCanonic = Convert.ToBoolean(datevkey.GetValue("MakeCanonic", 1));
            String dtLocalInternational = (string)datevkey.GetValue("LocalInternational", "");
            String dtInternationalPrefix = (string)datevkey.GetValue("InternationalPrefix", "");

            // PrinterName is static and read from both levels; because Config_Write_Registry
            // stores it per user, the per-user value decides after the first save.
            PrinterName = (string)datevkey.GetValue("printerName", PrinterName);

            // User-Settings
            AltHTTPServer = (string)mykey.GetValue("AltHTTPServer", dtAltHTTPServer);
			HTTPServer = (string)mykey.GetValue("HTTPServer", dtHTTPServer);
			InsertZero = Convert.ToBoolean(mykey.GetValue("InsertZero", dtInsertZero));
			RemoveInternational = Convert.ToBoolean(mykey.GetValue("RemoveInternational", dtRemoveInternational));
			RemoveZero = Convert.ToBoolean(mykey.GetValue("RemoveZero", dtRemoveZero));
			MakeCanonic = Convert.ToBoolean(mykey.GetValue("MakeCanonic", dtMakeCanonic));
			LocalInternational = (string)mykey.GetValue("LocalInternational", dtLocalInternational);
			InternationalPrefix = (string)mykey.GetValue("InternationalPrefix", dtInternationalPrefix);
			// The cast assumes a DWORD value; any other value kind throws InvalidCastException.
			WebInterface = (int)mykey.GetValue("WebInterface", 0);
			WebURL = (string)mykey.GetValue("WebURL", "");
			Delayed = (string)mykey.GetValue("Delayed", "");

            // global
            PrinterName = (string)mykey.GetValue("printerName", PrinterName);

            // Three retries when the value was never saved.
            Repeats = (int)mykey.GetValue("Repeats", 3);
		}

		private void Config_To_Form()
		{
			// Crossed as in the registry: tbMSN shows Identification and tbIdentification shows
			// Username.
			tbMSN.Text = Identification;
			tbIdentification.Text = Username;

            // Datevpasswort Dummi?
            if (Decrypt(PasswordB).Length == 0)
            {
                // With no readable stored password the box stays empty; otherwise it gets a
                // placeholder text from resources, which Config_From_Form recognises and does not
                // re-encrypt, and which tbPIN_KeyDown clears on the first key press.
                tbPIN.Text = "";
            }
            else
            {
                tbPIN.Text = Resource.PASSWORD_DUMMI;
            }

			// Binding shows the history lists directly, so edits to the lists elsewhere appear in
			// the drop-downs; the text is cleared so that no old number is preselected.
			cbNumber.DataSource = Destination;
			cbNumber.DisplayMember = "Nummer";
			cbNumber.Text = "";

			cbEmail.DataSource = Email;

			cbHeadline.DataSource = Headline;

			cbStationId.DataSource = StationID;

			// cbAnlagen rows match SFFArchiv one-to-one and in the same order, and the index-based
			// code in this class relies on that.
			cbAnlagen.DataSource = SFFArchiv;
			cbAnlagen.DisplayMember = "ArchivName";
			cbAnlagen.ValueMember = "ArchivFilename";

			tbAltFaxServer.Text = AltHTTPServer;
			tbFaxServer.Text = HTTPServer;
			cbInsertZero.Checked = InsertZero;
			cbRemoveInternational.Checked = RemoveInternational;
			cbRemoveZero.Checked = RemoveZero;
			cbMakeCanonic.Checked = MakeCanonic;
			tbInternational.Text = LocalInternational;
			tbPrefixInternational.Text = InternationalPrefix;
			// Setting SelectedIndex throws ArgumentOutOfRangeException if the stored value is not
			// one of the three item positions.
			cbWebInterface.SelectedIndex = WebInterface;
			tbWebURL.Text = WebURL;

			// Fax - Email Vorlage
			if ((cbEmail.Text.Length == 0) && (Email.Count > 0))
				cbEmail.Text = Email[0];

			// Fax - Headline Vorlage
			if ((cbHeadline.Text.Length == 0) && (Headline.Count > 0))
				cbHeadline.Text = Headline[0];

			// Fax - Wahlwiederholungen Vorlage
            nudRetries.Value = Repeats;

			// Subject is not loaded from the registry, so the box starts empty.
			tbSubject.Text = Subject;
		}

		/// <summary>
		/// Put Settings from Form to locals
		/// </summary>
		private void Config_From_Form()
		{
			// Copies every setting from the controls into the fields and moves the entered number,
			// headline, email and station id to the front of their histories, so that index 0
			// matches the screen when CreateFormField runs next.
			Identification = tbMSN.Text;
			Username = tbIdentification.Text;
            if (!tbPIN.Text.Equals(Resource.PASSWORD_DUMMI))
            {
                // Only a password the user has changed is encrypted; while the placeholder is
                // shown, PasswordB stays as it was.
                PasswordB = Encrypt(tbPIN.Text);
            }

            //Eingegebenen Sonderfax-Nummer in die Faxnummernvorschlagsliste übernehmen
            // check numero ist ok 
            if ((cbNumber.Text.Trim().Length > 0) && Check_Number(cbNumber.Text.Split(';')[0]))
            {
                // Only the text before the first ';' is checked, for example "0301234; Office"
                // tests "0301234", but the whole trimmed text including the addressee is stored in
                // the history.
                if (Destination.IndexOf(cbNumber.Text.Trim()) < 0)
                {
                    Destination.Insert(0, cbNumber.Text.Trim());
                    cbNumber.Text = Destination[0];
                }
                else
                {
                    String TmpNumberString = cbNumber.Text.Trim();
                    Destination.Remove(TmpNumberString);
                    Destination.Insert(0, TmpNumberString);
                    cbNumber.Text = TmpNumberString;
                    cbNumber.SelectedIndex = 0;;
                }
            }

			//Eingegebenen Headline
			if (cbHeadline.Text.Trim().Length > 0)
			{
				if (Headline.IndexOf(cbHeadline.Text.Trim()) < 0)
				{
					Headline.Insert(0, cbHeadline.Text.Trim());
					cbHeadline.Text = Headline[0];
				}
                else
                {
                    String TmpHeadline = cbHeadline.Text.Trim();
                    Headline.Remove(TmpHeadline);
                    Headline.Insert(0, TmpHeadline);
                    cbHeadline.Text = TmpHeadline;
                    cbHeadline.SelectedIndex = 0;
                }
            }

            //Eingegebenen Email in die Emailadressvorschlagsliste übernehmen
            if (cbEmail.Text.Trim().Length > 0)
			{
				if (Email.IndexOf(cbEmail.Text.Trim()) < 0)
				{
					Email.Insert(0, cbEmail.Text.Trim());
					cbEmail.Text = Email[0];
				}
                else
                {
                    String TmpMailString = cbEmail.Text.Trim();
                    Email.Remove(TmpMailString);
                    Email.Insert(0, TmpMailString);
                    cbEmail.Text = TmpMailString;
                    cbEmail.SelectedIndex = 0;
                }
            }

            //Eingegebene Stationsadresse in die Stationsaddressvorschlagsliste übernehmen
            if (cbStationId.Text.Trim().Length > 0)
			{
				if (StationID.IndexOf(cbStationId.Text.Trim()) < 0)
				{
					StationID.Insert(0, cbStationId.Text.Trim());
					cbStationId.Text = StationID[0];
				}
                else
                {
                    String TmpMailString = cbStationId.Text.Trim();
                    StationID.Remove(TmpMailString);
                    StationID.Insert(0, TmpMailString);
                    cbStationId.Text = TmpMailString;
                    cbStationId.SelectedIndex = 0;
                }
            }

			AltHTTPServer = tbAltFaxServer.Text;
			HTTPServer = tbFaxServer.Text;
			InsertZero = cbInsertZero.Checked;
			RemoveInternational = cbRemoveInternational.Checked;
			RemoveZero = cbRemoveZero.Checked;
			MakeCanonic = cbMakeCanonic.Checked;
			LocalInternational = tbInternational.Text;
			InternationalPrefix = tbPrefixInternational.Text;
			WebInterface = cbWebInterface.SelectedIndex;
			WebURL = tbWebURL.Text;
			//Eingegebene Anzahl Wahlwiederholungen in die Variable Repeats übernehmen
            Repeats = Decimal.ToInt32(nudRetries.Value);
			//Eingegebenen Subjekt - Speicherung in Registryvar. Subject
			Subject = tbSubject.Text;
			// Joins the two pickers into yyyyMMddHHmmss: the date part comes from dtDate, the time
			// and its seconds from dtTime.
			if (cbDeferred.Checked)
				Delayed = $"{dtDate.Value:yyyyMMdd}{dtTime.Value:HHmmss}";
			else
				Delayed = "";
		}


		/// <summary>
		///  Check on Activation to Check for Assistent
		/// </summary>
		private void CheckForAssistent()
		{
			// Opens the setup dialog when headline, email or user name is blank; the datev variant
			// also demands a password. CallAssistent ends the process if that dialog is cancelled.
			if ( datev )
            {
                if ((cbHeadline.Text.Trim().Length == 0) || (cbEmail.Text.Trim().Length == 0) || (Username.TrimEnd().Equals(String.Empty)) || (Decrypt(PasswordB).TrimEnd().Equals(String.Empty)))
				CallAssistent();
			}
			else
            {
				if ( ( cbHeadline.Text.Trim().Length == 0 ) || ( cbEmail.Text.Trim().Length == 0 ) || ( Username.TrimEnd().Equals(String.Empty) ) )
					CallAssistent();
			}
		}

		/// <summary>
		/// Cancel pressed so close
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Generic routine to preview a file using Faxviewer;
		/// </summary>
		/// <param name="filenames">File name(s) to show as strings in quotation
		/// marks and separated by blank</param>
		private void PreviewFile(string filenames)
		{
			// filenames is passed as one argument string, so each path must already be quoted;
			// launch errors are logged to lbError instead of being thrown.
			Process myproc = new Process();
			try
            {
				myproc.StartInfo.UseShellExecute = true;
				// The viewer is expected in the program directory.
				myproc.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\Faxviewer.exe";
				myproc.StartInfo.Arguments = filenames;
				myproc.StartInfo.CreateNoWindow = true;
				myproc.Start();
            }
			catch (Exception ex)
			{
				lbError.Items.Add( DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
			}
		}

		/// <summary>
		/// Realise Preview while sending fax
		/// </summary>
		private void btn_Preview_Click(object sender, EventArgs e)
		{
			btnPreviewArchiv_Click(sender, e);  // kompletten Faxinhalt zeigen (ists ja der beim Versenden)
		}

		/// <summary>
		/// Outlook-Kontakte holen über OLFax
		/// </summary>
		private void btnOutlook_Click(object sender, EventArgs e)
		{
            // OutlookContacts is only created when CheckOutlook succeeded in the constructor;
            // FormMain_Load hides this button otherwise.
            if (!OutlookContacts.bOutlookOK)
            {
                MessageBox.Show(Resource.DVN487040, "Outlook Kontakte", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            
            //Wenn in Textbox Subject": "Betreff" die Faxnummer aus ComboBox kommt => bFlagOverwriteSubject = true;
            // Wenn Subject == Number
            checkSubjectEqualNumber();
                    
            // checkSubjectEqualNumber has already run, before cbNumber.Text changes, so
            // cbNumber_TextChanged knows whether the subject may be replaced.
            try
            {
                OutlookContacts.ShowDialog();
                // Bei Abbruch keine definierte Rückgabe?
                if (OutlookContacts.SelectedFaxNumber != null)
                {
                    // ConvertNumber reads these fields, so the current check boxes and prefixes
                    // are copied into them without a full Config_From_Form.
                    InsertZero = cbInsertZero.Checked;
                    RemoveInternational = cbRemoveInternational.Checked;
                    RemoveZero = cbRemoveZero.Checked;
                    MakeCanonic = cbMakeCanonic.Checked;
                    LocalInternational = tbInternational.Text;
                    InternationalPrefix = tbPrefixInternational.Text;
                    // The result has the form "number; addressee", which the rest of the form
                    // splits at the first ';'.
                    cbNumber.Text = ConvertNumber(OutlookContacts.SelectedFaxNumber) + "; " + OutlookContacts.SelectedFaxAdressat;
                    // Nur wenn Subject-Textbox leer ist..
                    if (tbSubject.Text.Length == 0)
                        tbSubject.Text = OutlookContacts.SelectedFaxAdressat;
              }
            }
			catch (Exception ex)
			{
				lbError.Items.Add( DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
			}
		}

		/// <summary>
		/// Helperfunction to BASE64 encode
		/// </summary>
		/// <param name="toEncode"> string to encode </param>
		/// <returns> a string containing </returns>
		public static string EncodeTo64(string toEncode)
		{
			// ASCII turns every character outside 0 to 127 into '?' before encoding; for example
			// "ab" gives "YWI=".
			byte[] toEncodeAsBytes = System.Text.Encoding.ASCII.GetBytes(toEncode);
			string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
			return returnValue;
		}

		/// <summary>
		/// Provide global known fields as form parameters
		/// </summary>
		private void CreateFormField()
		{
            ThisUser =  WindowsIdentity.GetCurrent().Name.Split('\\').Last();
			ThisComputer = Environment.MachineName;
			// A new GUID per call; FaxSend calls this once, so the primary and alternate attempts
			// of one send share the same JobID.
			myGuid = System.Guid.NewGuid().ToString();
			// Die HTTP Parameter als NameValueCollection
            formData = new System.Collections.Specialized.NameValueCollection();

			formData["Username"] = Identification;
			// The stored password is decrypted here and sent as a plain form field.
			formData["Password"] = Decrypt(PasswordB);
			if (Destination.Count > 0)
			{

				// Only the part before ';' of the top history entry is sent, for example "0301234;
				// Office" sends "0301234"; ParamNumber is used only when the history is empty.
				formData["Number"] = Destination[0].ToString().Split(';')[0].Trim();
            }
			else
			{
				if (ParamNumber != null)
					formData["Number"] = ParamNumber.Trim();
				else
					formData["Number"] = "";
			}
			formData["Subject"] = Subject;
			formData["Identification"] = Username;
			if (Email.Count > 0)
				formData["Email"] = Email[0].ToString();
			else
				formData["Email"] = "";
			if (Headline.Count > 0)
				formData["Headline"] = Headline[0].ToString();
			else
				formData["Headline"] = "";
			if (StationID.Count > 0)
				formData["StationID"] = StationID[0].ToString();
			else
				formData["StationID"] = "";
			// Repeats as decimal text, for example "3".
			formData["Retries"] = Repeats.ToString();
			formData["Computer"] = ThisComputer;
			formData["User"] = ThisUser;
			formData["JobID"] = myGuid;
			if (Delayed.Length > 0)
				formData["Deferred"] = Delayed;
			else
				formData["Deferred"] = "";
		}

		/// <summary>
		/// Adds the byte sizes of the main file and of every checked archive file that exists;
		/// missing files count as zero, so a 10240-byte fax plus two checked 5120-byte files gives
		/// 20480.
		/// </summary>
		private long CalcFiles(string file)
		{
			long iFileAnl = 0;

			FileInfo fi = new FileInfo(file);
			if (fi.Exists)
			{
				iFileAnl = iFileAnl + fi.Length;
			}

			System.Collections.IEnumerator myEnumerator = this.cbAnlagen.CheckedIndices.GetEnumerator();

			while (myEnumerator.MoveNext())
			{
				int index = (int)myEnumerator.Current;
				if (cbAnlagen.GetItemChecked(index).Equals(true))
				{
                    fi = new FileInfo(((ClassSFFArchiv)cbAnlagen.Items[index]).ArchivFilename);
					if (fi.Exists)
						iFileAnl = iFileAnl + fi.Length;
				}
			}
			return iFileAnl;
		}

		/// <summary>
		/// Uploads the specified file to the specified URL.
		/// </summary>
		/// <param name="url">The URL to PUT the file to.</param>
		/// <param name="file">Full path to the file on the disk to upload.</param>
		/// <param name="paramName"> form field name of the files </param>
		/// <param name="contentType"> MIME-Typ </param>
		/// <param name="nvc"> NamedValueColllection with Parameters </param>
		/// <returns> whether the uploadFile success or fail</returns>
		public int HttpUploadFile(string url, string file, string paramName, string contentType, NameValueCollection nvc)
		{
			// Builds the multipart body by hand: one text part per key in nvc, then the main file,
			// then each checked archive file under the same field name, then the closing boundary.
			// It returns 1 only when GetResponse succeeds; other outcomes leave 0, with the reason
			// logged to lbError.
			int iRet = 0;
			long iFileAnl = CalcFiles(file);

			// A fixed run of dashes plus the current tick count in hex; no body content may
			// contain this string.
			string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
			byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
			// The first part begins with "--boundary" without a leading CRLF, while the later
			// separators start with CRLF so that it ends the content of the part before them.
			byte[] boundarybytes1 = System.Text.Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
			byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

			System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)WebRequest.Create(url);

			// The boundary in this header must match the one written into the body.
			request.ContentType = "multipart/form-data; charset=utf-8; boundary=" + boundary;
			request.Method = "POST";
			request.KeepAlive = false;
			// Offers the credentials of the logged-on Windows user if the server asks for
			// authentication.
			request.Credentials = System.Net.CredentialCache.DefaultCredentials;

			System.Net.WebResponse response;
			FileStream fileStream = null;

			try
			{
				string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";

				string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
				string header = string.Format(headerTemplate, paramName, Path.GetFileName(file), contentType);
				byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
				// The body is written to this stream part by part as it is built.
				System.IO.Stream rs = request.GetRequestStream();
				bool firstLoop = true;
				foreach (string key in nvc.Keys)
				{
					if (firstLoop)
					{
						rs.Write(boundarybytes1, 0, boundarybytes1.Length);
					}
					else
					{
						rs.Write(boundarybytes, 0, boundarybytes.Length);
					}
					firstLoop = false;
					string formitem = string.Format(formdataTemplate, key, nvc[key]);
					byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
					rs.Write(formitembytes, 0, formitembytes.Length);
				}

				// Separator between the last text part and the file part.
				rs.Write(boundarybytes, 0, boundarybytes.Length);

				rs.Write(headerbytes, 0, headerbytes.Length);

				fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
				long FileLength = fileStream.Length;
				// The fax is copied in 16 KB chunks, so large files are never held in memory
				// whole.
				byte[] buffer = new byte[16 * 1024];

				int bytesRead = 0;
				int sum = 0;
				while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
				{
					rs.Write(buffer, 0, bytesRead);
					sum = sum + bytesRead;
				}
				fileStream.Close();

				//  ---------------------------------
				// für alle weiteren Anlagen: adden 
				System.Collections.IEnumerator myEnumerator = this.cbAnlagen.CheckedIndices.GetEnumerator();

				// CheckedIndices are positions in Items, which mirror SFFArchiv, so the entries
				// are appended in list order.
				while (myEnumerator.MoveNext())
				{
					int index = (int)myEnumerator.Current;
					if (cbAnlagen.GetItemChecked(index).Equals(true))
					{
                        string anlagenfile = ((ClassSFFArchiv)cbAnlagen.Items[index]).ArchivFilename;
						rs.Write(boundarybytes, 0, boundarybytes.Length);
						// Here the filename parameter gets the full stored path of the archive
						// file, while the main file gets its bare name.
						header = string.Format(headerTemplate, paramName, anlagenfile, contentType);
						headerbytes = System.Text.Encoding.UTF8.GetBytes(header);

						rs.Write(headerbytes, 0, headerbytes.Length);

						fileStream = new FileStream(anlagenfile, FileMode.Open, FileAccess.Read);
						buffer = new byte[16 * 1024];

						bytesRead = 0;
						while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
						{
							rs.Write(buffer, 0, bytesRead);
						}
						fileStream.Close();
					}
				}

				// The closing boundary with the trailing "--" ends the multipart body.
				rs.Write(trailer, 0, trailer.Length);
				rs.Close();
			}
			catch (WebException ex)
			{
				if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					lbError.Items.Add($"Status Code : {((HttpWebResponse)ex.Response).StatusCode}");
					lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + $"Status Description : {((HttpWebResponse)ex.Response).StatusDescription}");
				}
				else
					lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
				lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
				if (ex.Status == WebExceptionStatus.ProtocolError)
					((System.Net.HttpWebResponse)ex.Response).Close();
			}
			catch (Exception ex)
			{		// aus netting soll das nicht rausfliegen: Fehler anzeigen, den unvollständigen Auftrag nicht absenden
				lbError.Items.Add(aktFaxServer);
				lbError.Items.Add(ex.Message);
				// Errors other than WebException abort the request and return 0 without reading a
				// response.
				request.Abort();
				return iRet;
			}
			finally
			{
				// Closes whichever file stream was still open when an exception stopped the
				// copying.
				if (fileStream != null)
					fileStream.Close();
			}

			response = null;
			try
			{
				// GetResponse completes the request; a status that is not success raises a
				// WebException with ProtocolError, and the response body is not read.
				response = request.GetResponse();
				Stream stream2 = response.GetResponseStream();
				StreamReader reader2 = new StreamReader(stream2);
				reader2.Close();
				stream2.Close();

				if (response != null)
				{
					response.Close();
					response = null;
				}
				// 1 is returned only after the server answered with a success status.
				iRet = 1;

			}
			catch (WebException wex)
			{
				lbError.Items.Add(aktFaxServer);
				if (wex.Status == WebExceptionStatus.ProtocolError)
				{
					lbError.Items.Add($"Status Code : {((HttpWebResponse)wex.Response).StatusCode}");
					lbError.Items.Add($"Status Description : {((HttpWebResponse)wex.Response).StatusDescription}");
				}
				lbError.Items.Add(wex.Message);

				if (response != null)
				{
					response.Close();
					response = null;
				}
			}
			catch (Exception ex)
			{
				//aus netting soll das nicht rausfliegen, eigentlich zeigts ja nur den Fehler an.
				lbError.Items.Add(aktFaxServer);
				lbError.Items.Add(ex.Message);

				if (response != null)
				{
					response.Close();
					response = null;
				}
			}
			finally
			{
				request = null;
			}
			return iRet;
		}


		public bool doesUrlExist(string manifestUrl)
		{
			// Sends a HEAD request with the user's credentials and returns true only when the
			// Server header contains the marker compared below; a WebException gives false. new
			// Uri runs outside the try, so a malformed string throws UriFormatException to the
			// caller.
			bool exists = false;
			HttpWebRequest manifestRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(manifestUrl));
			manifestRequest.Credentials = CredentialCache.DefaultCredentials;
			manifestRequest.Method = "HEAD";
			manifestRequest.KeepAlive = false;
			
            try
			{
				HttpWebResponse response = (HttpWebResponse)manifestRequest.GetResponse();
				if (response.Server.Contains("Indy/9"))
				{
					exists = true;
				}
				response.Close();
			}
			catch (WebException)
			{
				return false;
			}
			return exists;
		}

		/// <summary>
		/// CheckURL returns whether the URL answers a HEAD request
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		private bool CheckURL(string url, bool withError)
		{
			// Returns true for any successful HEAD response; with withError set, the status or the
			// exception text is logged. Exceptions other than WebException, including
			// UriFormatException from new Uri, reach the caller.
			bool exists = false;
			HttpWebRequest manifestRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(url));
			manifestRequest.Method = "HEAD";
			manifestRequest.KeepAlive = false;
			try
			{
				HttpWebResponse response = (HttpWebResponse)manifestRequest.GetResponse();
				exists = true;
				response.Close();
			}
			catch (WebException ex)
			{
				if (withError)
				{
					if (ex.Status == WebExceptionStatus.ProtocolError)
					{
						lbError.Items.Add($"Status Code : {((HttpWebResponse)ex.Response).StatusCode}");
						lbError.Items.Add($"Status Description : {((HttpWebResponse)ex.Response).StatusDescription}");
					}
					else if (ex.Status == WebExceptionStatus.Timeout)
					{
						lbError.Items.Add($"Status Code : {ex.ToString()}");
					}
					else
					{
						lbError.Items.Add($"Status Code : {ex.ToString()}");
					}
				}
				return false;
			}
			return exists;
		}

		/// <summary>
		/// Send the Fax to PostBox or IIS 
		/// </summary>
		private int FaxSend()
		{
			// Returns 1 when either server accepted the upload. Invalid number characters or two
			// empty server URLs log an error and return 0 without any network access.
			int iRet = 0;

			// Must come before CreateFormField so that the fields and index 0 of the history lists
			// hold the values on screen.
			Config_From_Form();

			CreateFormField();

			// Ermitteln der IP-Adresse zum FQHN #could be multiple
			IPAddress[] addresslist = new IPAddress[] { };
			IPAddress[] addresslistalt = new IPAddress[] { };
			string sFaxNumber = "";
			// Only the part before ';' is checked and logged.
			sFaxNumber = cbNumber.Text.Split(';')[0];

			if (!Check_Number(sFaxNumber))
			{
				String msg = "ungültige Zeichen in Faxnummer! (" + sFaxNumber + ")";
				lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + msg);
			}
			else if ( ((HTTPServer == null) || (HTTPServer.Trim().Length == 0)) && ((AltHTTPServer == null) || (AltHTTPServer.Trim().Length == 0)) )
            {   
				String msg;
				// With both URLs empty, one message is logged for each missing URL.
				if ((HTTPServer == null) || (HTTPServer.Trim().Length == 0))
                {
					msg = "Fax-Server: ungültige URL ()";
					lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + msg);
				}
				if ((AltHTTPServer != null) && (AltHTTPServer.Trim().Length != 0)) { }

				else
				{
					msg = "Alt. Fax-Server: ungültige URL ()";
					lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + msg);
				}
			}
			else
			{  // wenigstens eine Server von beiden ist gesetzt
				try
                {
                    // The wait cursor covers both attempts and is restored afterwards.
                    Cursor OldCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
					try
					{
						// new Uri throws for an empty or malformed HTTPServer; the catch logs it
						// and the code moves on to the alternate server.
						Uri uri = new Uri(HTTPServer);
						// A host name that does not resolve throws here, so the upload to that
						// server is skipped and logged.
						addresslist = Dns.GetHostAddresses(uri.DnsSafeHost);
                        aktFaxServer = DateTime.Now.ToString(ErrorTimeFormat) + "Fax-Server: (" + HTTPServer + ")";
                        // The form field name and MIME type are fixed for the main file and for
                        // every archive file.
                        iRet = HttpUploadFile(uri.AbsoluteUri, ParamSFFFile, "ZallaZa .Net", "image/jpeg", formData);
					}
					catch ( Exception ex)
                    {
                        lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + "Fax-Server: ungültige URL (" + HTTPServer + ")");
						lbError.Items.Add(ex.Message);
					}

					// The alternate server is tried only when the primary did not return 1; an
					// empty AltHTTPServer makes new Uri throw, which is logged.
					if (iRet != 1)
					{
						try
                        {
							Uri uri = new Uri(AltHTTPServer);
							addresslistalt = Dns.GetHostAddresses(uri.DnsSafeHost);
                            aktFaxServer = DateTime.Now.ToString(ErrorTimeFormat) + "Alt. Fax-Server: (" + AltHTTPServer + ")";
                            iRet = HttpUploadFile(uri.AbsoluteUri, ParamSFFFile, "ZallaZa .Net", "image/jpeg", formData);
						}
						catch (Exception ex2)
						{
							lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + "Alt. Fax-Server: ungültige URL (" + AltHTTPServer + ")");
							lbError.Items.Add(ex2.Message);
						}
					}

					// On success the log is cleared, which also removes messages from a failed
					// primary attempt.
					if (iRet == 1)
					{ lbError.Items.Clear(); }

					Cursor.Current = OldCursor;
				}
				catch (Exception ex)
				{
					lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
				}

			} // wenn mindestens einer von beiden verfügbar
			return iRet;
		}



		private void btnFaxSend_Click(object sender, EventArgs e)
		{
            // Checks in order: headline, number present, number characters, email addresses; the
            // first failure shows a message box, and only when all pass is the fax sent.
            bool bNumberOK = false;
            String cbNumberString = "";
            if (cbHeadline.Text.Trim().Length == 0)
            {
                MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487012), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
                
            if (cbNumber.Text.Length == 0)
                 MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487010), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            else
            {   // check numero ist ok or abort
                // Only the part before ';' is validated, for example "030-1234; Office" checks
                // "030-1234".
                cbNumberString = cbNumber.Text.Split(';')[0];
                bNumberOK = Check_Number(cbNumberString);
                if (!bNumberOK)
                     MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487011, cbNumberString), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            if (bNumberOK && bcheckmail())
            {
				if (FaxSend() == 1)
                {
                    // erfolgreich versandt
                    if (cbAnlagen.CheckedItems.Count > 0)
                    {
                        // After a successful send with checked entries the user chooses: Yes
                        // deletes the checked archive files, No keeps them, Cancel returns to the
                        // window without saving or exiting even though the fax is already sent.
                        tcMain.SelectTab("tabAnlagen");
                        switch (MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487060, cbNumberString), Resource.IDS_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Cancel: return;
                            case DialogResult.Yes:
                                // erase anlagen
                                cbAnlagenCheckedErase();
                                break;
                        }
                    }
					// Then settings are saved, the web page is opened, the temporary fax file is
					// deleted and the process ends; FormClosed does not run on this path.
					Save();
                    OpenWebInterface(2);

                    if ((ParamSFFFile != null) && (ParamSFFFile.Length > 4) && File.Exists(ParamSFFFile))
                    {   // Stationsdatei im temp löschen..
                        try
                        {
                            File.Delete(ParamSFFFile);
                        }
                        catch (Exception) { }
                    }

					Environment.Exit(0);
				}
                else
                {
                    // On failure the window stays open on the status tab when errors were logged.
                    if (lbError.Items.Count > 0)
                        tcMain.SelectedTab = tabPageStatus;
                }
			}
		}

		/// <summary>
		///  CheckSFFExists doesn't check the file name (that is indexed via ListBox) but ony the name presented in the list
		/// </summary>
		private bool CheckSFFExists(ClassSFFArchiv checkSFF)
		{
			// Compares display names with case-sensitive Equals; file paths play no part.
			bool found = false;
			foreach (ClassSFFArchiv item in SFFArchiv)
			{
				if (item.ArchivName.Equals(checkSFF.ArchivName))
					found = true;
			}
			return found;
		}

		/// <summary>
		/// #SaveAsAnlage speichert den FaxTemp File in die Vorhaltung
		/// </summary>
		private void btnSaveAsAnlage_Click(object sender, EventArgs e)
		{
			// Offers the current fax under a display name chosen in a dialog and repeats the
			// dialog until the name is unused or the dialog is cancelled.
			try
            {
				ClassSFFArchiv tmpaktSFFArchiv = new ClassSFFArchiv();
				// The copy is named after the fax file, not after the chosen display name, so
				// storing two faxes with the same file name overwrites the earlier file.
				string filen = Path.GetFileNameWithoutExtension(ParamSFFFile);
                tmpaktSFFArchiv.ArchivName = "Anlage (" + filen + ")";
				tmpaktSFFArchiv.ArchivFilename = ParamSFFFile;
				FormAnlageSpeichernUnter FormAnlageSpeichernUnter = new FormAnlageSpeichernUnter();
				FormAnlageSpeichernUnter.aktSFFArchiv = tmpaktSFFArchiv;

				bool tryagain = true;
				while (tryagain)
				{
					tryagain = false;
					CheckSFFExists(FormAnlageSpeichernUnter.aktSFFArchiv);

					// no warning here because we use "CHECK WHILE " loop
					FormAnlageSpeichernUnter.ShowWarning = false;

                    if (FormAnlageSpeichernUnter.ShowDialog() == DialogResult.OK)
					{
						if (!CheckSFFExists(FormAnlageSpeichernUnter.aktSFFArchiv))
						{
							tmpaktSFFArchiv.ArchivName = FormAnlageSpeichernUnter.aktSFFArchiv.ArchivName;
							string filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString(), @"NORNEFEN\Faxarchive\");
							if (!Directory.Exists(filename))
								Directory.CreateDirectory(filename);
							filename = filename + filen + ".sff";
							try
                            {
								// wenn die Datei >überschrieben werden darf(?), muss auch die alte aus der Listresource raus
								if (FormAnlageSpeichernUnter.ShowWarning)
									SFFArchiv.Remove(tmpaktSFFArchiv);
								// overwrite: true replaces a file of the same name in the archive
								// folder.
								File.Copy(ParamSFFFile, filename, overwrite: true);
                                
								tmpaktSFFArchiv.ArchivFilename = filename;
								SFFArchiv.Add(tmpaktSFFArchiv);
								// Opened for writing; Config_Write_ArchivList below rewrites the
								// whole key from the list anyway.
								RegistryKey HKCUArchiv = Registry.CurrentUser.OpenSubKey(ArchivKey, true);
								HKCUArchiv.SetValue(tmpaktSFFArchiv.ArchivName, tmpaktSFFArchiv.ArchivFilename);
								HKCUArchiv.Close();

								// refresh list
								cbAnlagen.Refresh();

                                Config_Write_ArchivList();
						        // Disabled so that the same fax cannot be stored twice in this
						        // session.
						        buttonAnlangeSpeichern.Enabled = false;
                            }
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
						}
						else
						{
							// An existing display name shows a message and reopens the dialog.
							MessageBox.Show("Anlage existiert bereits, bitte anderen Namen verwenden!", MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							tryagain = true;
						}
					} // if (FormAnlageSpeichernUnter.ShowDialog() == DialogResult.OK)
				} //while (tryagain); 
			}
			catch (Exception ex)
			{
				lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
			}
		}

		/// <summary>
		/// #SaveAll Config
		/// </summary>
		private void Save()
		{
			// The fields are refreshed from the controls before they are written, and the archive
			// list is stored after the settings.
			Config_From_Form();
			Config_Write_Registry();
			Config_Write_ArchivList();
		}

		/// <summary>
		/// Cleanup Job - Save on FormClose
		/// </summary>
		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
            // Stop DragDropPrint Subsystem
            DragDropPrint.stopArchivePrint(true);

			// Save runs on every close, including Cancel, so history changes and cleared lists are
			// kept.
			Save();

            if ((ParamSFFFile != null) && (ParamSFFFile.Length > 4) && File.Exists(ParamSFFFile))
			{   // Stationsdatei im temp löschen..
				// Not wrapped in a try, so a failed delete throws while the window closes.
				File.Delete(ParamSFFFile);
			}
		}

		/// <summary>
		/// #btnAnlagenAktuallisieren_Click
		/// </summary>
		public void btnAnlagenAktuallisieren_Click(object sender, EventArgs e)
		{
            // Neue Anlagen können von DragDropPrint im Hintergrund erkannt/eingefügt werden
            // diese müssen ausgenommen werden
            // i.e. save current selected items state to be saved in order
            cbAnlagBackupCheckState();
			// Clearing the old list empties the bound control; Config_Read_ArchivList then creates
			// a new list object.
			SFFArchiv.Clear();
			Config_Read_ArchivList();
			// reset binding
			cbAnlagen.DataSource = null;
			// Setting DataSource to null and back binds the control to that new list object.
			cbAnlagen.DataSource = SFFArchiv;
			cbAnlagen.DisplayMember = "ArchivName";
			cbAnlagen.ValueMember = "ArchivFilename";
            // new items are checked
            cbAnlagRestoreCheckState(true);
		}

        private void cbAnlagenItemLoeschen(List<int> DeleteIndexes)
        {
            // Reversed on the assumption that the indexes arrive in ascending order, as
            // CheckedItems yields them; removing from the highest down keeps the lower indexes
            // valid, for example [1, 3] becomes [3, 1]. The caller's list is reversed in place.
            DeleteIndexes.Reverse();
            foreach (int i in DeleteIndexes)
            {
                // no returned error if couldn't be deleted
                try
                {
                    string SFFName = SFFArchiv[i].ArchivName;
                    // File.Delete does not throw for a missing file; an IOException, for example a
                    // file in use, shows a message and keeps the entry, while other exception
                    // types reach the caller.
                    File.Delete(SFFArchiv[i].ArchivFilename);
                    RegistryKey archive = Registry.CurrentUser.OpenSubKey(ArchivKey, true);
                    // false: no exception if the value is already gone.
                    archive.DeleteValue(SFFName, false);
                    archive.Close();
                    SFFArchiv.RemoveAt(i);
                }
                catch (IOException ioex)
                {
                    MessageBox.Show(string.Format("Diese Anlage kann nicht gelöscht werden!\n {0}", ioex.Message), MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void cbAnlagenCheckedErase()
        {
            // for loop with i++ and RemoveAt(i) would skip items
            List<int> DeleteIndexes = new List<int>();
            // Positions are looked up in the bound Items, which follow SFFArchiv order.
            foreach (object checkeditem in cbAnlagen.CheckedItems)
                DeleteIndexes.Add(cbAnlagen.Items.IndexOf(checkeditem));
            // DeleteList from highest to lowest value
            cbAnlagenItemLoeschen(DeleteIndexes);
        }

        /// <summary>
        /// #btnAnlagenLoeschen_Click löscht cbAnlagen.CheckedItems
        /// </summary>
        private void btnAnlagenLoeschen_Click(object sender, EventArgs e)
		{
            // Nothing is deleted unless the user confirms with Yes.
            if (MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487301), Resource.IDS_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return;
            cbAnlagenCheckedErase();
		}

		/// <summary>
		/// #btnBearbeiten_Click bisher: only name - inhaltsmetadaten durchaus nachträglich änderbar
        /// Rename Archiv Item in Form List and Registry List 
		/// </summary>
		private void btnBearbeiten_Click(object sender, EventArgs e)
		{
			// Renames only the display name of the selected entry; the file keeps its name. The
			// change is stored only when the new name differs and is not in use.
			int aktindex = cbAnlagen.SelectedIndex;
			if (aktindex >= 0)
			{
				try
                {
					FormAnlageSpeichernUnter FormAnlageSpeichernUnter = new FormAnlageSpeichernUnter();
                    string tmpOldName = SFFArchiv[aktindex].ArchivName;
                    ClassSFFArchiv tmpSFF = new ClassSFFArchiv();
					tmpSFF = SFFArchiv[aktindex];
                    // Trennung, damit der Listeninhalt unverändert bleibt falls OK nicht gedrückt wird
					FormAnlageSpeichernUnter.aktSFFArchiv = new ClassSFFArchiv();
					// The dialog edits a separate object, so a cancelled dialog leaves the list
					// entry untouched.
					FormAnlageSpeichernUnter.aktSFFArchiv.ArchivFilename = SFFArchiv[aktindex].ArchivFilename.ToString();
					FormAnlageSpeichernUnter.aktSFFArchiv.ArchivName = SFFArchiv[aktindex].ArchivName.ToString();
					// Check for ExistingName
					bool tryagain = true;
					while (tryagain)
					{
						tryagain = false;
                        if (FormAnlageSpeichernUnter.ShowDialog() == DialogResult.OK)
						{
                            // nur bei Namensänderung gültig / nötig, ansonsten stört der existierende Name 
                            if (!tmpSFF.ArchivName.Equals(FormAnlageSpeichernUnter.aktSFFArchiv.ArchivName))
                            {
                                if (!CheckSFFExists(FormAnlageSpeichernUnter.aktSFFArchiv))
                                {   // Rename in List and Registry
                                    string SFFName = tmpOldName;
                                    RegistryKey HKCUArchiv = Registry.CurrentUser.OpenSubKey(ArchivKey, true);
                                    // DeleteValue without a second argument throws if the value is
                                    // missing; the outer catch then logs the message.
                                    HKCUArchiv.DeleteValue(SFFName);
                                    HKCUArchiv.Close();

                                    SFFArchiv[aktindex].ArchivName = FormAnlageSpeichernUnter.aktSFFArchiv.ArchivName;
                                    cbAnlagen.Refresh();
                                    Config_Write_ArchivList();
                                }
                                else
						        {
							        MessageBox.Show("Anlage existiert bereits, bitte anderen Namen verwenden!", MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							        tryagain = true;
						        }
                            }
                        }
                        else
                            SFFArchiv[aktindex].ArchivName = tmpOldName;
					}
					cbAnlagen.Refresh();
				}
				catch (Exception ex)
                {
					lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
				}
			}
		}

        /// <summary>
        /// #btnPreviewArchiv_Click via Faxviewer (ParamSFF / Selected cbAnlagen ok)
        /// </summary>
        private void btnPreviewArchiv_Click(object sender, EventArgs e)
		{
			// show Fax and attachment as multiple pages
			string str = "\"" + ParamSFFFile + "\"";
			// Builds a quoted, blank-separated list with the fax first and the checked entries in
			// list order, for example "\"fax.sff\" \"a.sff\"".
			foreach (object checkeditem in cbAnlagen.CheckedItems)
			{
				str = str + " \"" + SFFArchiv[cbAnlagen.Items.IndexOf(checkeditem)].ArchivFilename + "\"";
			}
			PreviewFile(str);
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			int aktindex = cbAnlagen.SelectedIndex;
			// The first row cannot move up; the entry swaps with its upper neighbour, stays
			// selected, the new order is stored, and checks follow the entry through its path.
			if (aktindex > 0)
			{
				cbAnlagBackupCheckState();
				ClassSFFArchiv aktSFFArchiv = new ClassSFFArchiv();
				aktSFFArchiv = SFFArchiv[aktindex];
				SFFArchiv.RemoveAt(aktindex);
				SFFArchiv.Insert(aktindex - 1, aktSFFArchiv);
				cbAnlagen.Refresh();
				cbAnlagen.SelectedIndex = aktindex - 1;
				Config_Write_ArchivList();
				cbAnlagRestoreCheckState();
			}
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			int aktindex = cbAnlagen.SelectedIndex;
            if (aktindex >= 0)
            {
                // The last row cannot move down; otherwise the same steps as btnUp_Click with the
                // lower neighbour.
                if ((aktindex + 1) < SFFArchiv.Count)
                {
                    cbAnlagBackupCheckState();
                    ClassSFFArchiv aktSFFArchiv = new ClassSFFArchiv();
                    aktSFFArchiv = SFFArchiv[aktindex];
                    SFFArchiv.RemoveAt(aktindex);
                    SFFArchiv.Insert(aktindex + 1, aktSFFArchiv);
                    cbAnlagen.Refresh();
                    cbAnlagen.SelectedIndex = aktindex + 1;
                    Config_Write_ArchivList();
                    cbAnlagRestoreCheckState();
                }
            }
		}

		/// <summary>
		/// #Darstellen: Vorselektion mit definierter Nummer 
		/// </summary>
		private void FormMain_Shown(object sender, EventArgs e)
		{
			// GetFileNameWithoutExtension returns null for a null path, so without a fax file the
			// title stays unchanged.
			string fax = Path.GetFileNameWithoutExtension(ParamSFFFile);
			if ( fax != null && fax.Length > 0 )
                this.Text = this.Text +" - "+ fax;
			// prüfung nur im GUI (show ist leicht zeitverzögert)
            CheckForAssistent();
            // Mode 1 opens the page as soon as the window is visible; CheckForAssistent just
            // before may end the process when its dialog is cancelled, in which case this line is
            // not reached.
            OpenWebInterface(1);
        }

        /// <summary>
        /// "Fax-Versand-Handling": 1 = Webseite sofort aufrufen, 2 = Webseite nach Versand aufrufen
        /// </summary>
        private void OpenWebInterface(int iWhen)
        {
            // Mode 1 comes from FormMain_Shown and mode 2 from a successful send; Process.Start
            // with a URL opens it through the shell's default handler.
            if (WebInterface == iWhen && WebURL.Trim().Length > 0)
            {
                try
                {
                    Process.Start(WebURL);
                }
                catch (Exception ex)
                {
                    lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
                }
            }
        }

		/// <summary>
		/// Load runs after the constructor, so the version is appended to the title the constructor
		/// set, and FormMain_Shown appends the file name after it.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			// Anhaengen der Version an den Fenstertitel
			this.Text = this.Text + " v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // no number visible (but the one from the command line)
            if (ParamNumber == null)
                cbNumber.Text = "";

            // Outlook schalter ausschalten, wenn nicht installiert...
            btnOutlook.Visible = CheckOutlook();
            // DatevSDD schalter ausschalten, wenn nicht installiert...
            bool bSDD = false;
            try
            {
                // The two buttons appear only when the registry check and
                // FormDatevSDDsearch.CheckDatevSDDpresent both succeed; an exception is shown in a
                // message box and the buttons stay hidden.
                if (CheckDatevSDDRegistry())
                    bSDD = FormDatevSDDsearch.CheckDatevSDDpresent();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // btnDatevSDD and btnDatevIDD share the same visibility.
            btnDatevSDD.Visible = bSDD;
            btnDatevIDD.Visible = bSDD;

            // Tooltips
            toolTip1.SetToolTip(btnFaxSend, "Start der Übetragung des Fax zum IxmeZa Fax-Server");
            toolTip1.SetToolTip(btnFaxPreview, "Voransicht des Fax inklusiver aller Anlagen");
            toolTip1.SetToolTip(buttonAnlangeSpeichern, "Dieses Fax zu den Anlagen hinzufügen");
            toolTip1.SetToolTip(btnPreviewArchiv, "Voransicht des Fax inklusiver aller Anlagen");
            toolTip1.SetToolTip(btnAnlagenLoeschen, "Markierte Anlagen löschen");
            toolTip1.SetToolTip(btnAnlagenAktualisieren, "Die Liste der Anlagen aktualisieren");
            toolTip1.SetToolTip(btnRecordAnlagen, "'IxmeZa Fax' Druckvorgänge werden als Anlagen hinzugefügt");
            toolTip1.SetToolTip(btnRename, "Angewählten Anlage umbenennen");
        }

		/// <summary>
		/// Keeps only the digits of a number
		/// </summary>
		private string StripNonNumeric(string number)
		{
			// Keeps only the characters '0' to '9' in their order, for example "+49 (0)30-12"
			// gives "4903012".
			string newnumber = "";

			string oldnumber = number;
			for (int i = 0; i < oldnumber.Length; i++)
			{
				char c = oldnumber[i];
				if (c.CompareTo('0') >= 0 && c.CompareTo('9') <= 0)
				{
					newnumber += c.ToString();
				}
			}
			return newnumber;
		}

        private void btnDatevIDD_Click(object sender, EventArgs e)
        {
            // Wenn Subject == Number
            checkSubjectEqualNumber();

            // The list is anchored just below the button; the chosen number and addressee are
            // passed to InstituteGetFaxNumberFinished.
            InstituteBrowsing.InstituteGetFaxNumber(btnDatevIDD, new System.Drawing.Point(0, btnDatevIDD.Height), InstituteGetFaxNumberFinished);
        }

        private void InstituteGetFaxNumberFinished(string Faxnumber, String Faxadressat)
        {
            // Nur wenn Subject-Textbox leer ist..
            if (tbSubject.Text.Length == 0)
            {
                tbSubject.Text = Faxadressat.Trim();
            }
            else
            {   // or if the current subject refers to itself
                // An existing subject is replaced only when it equals the addressee part of the
                // current number.
                String[] FaxNumberFull = cbNumber.Text.Split(';');
                if ((FaxNumberFull.Length > 1) && (tbSubject.Text.Trim() == FaxNumberFull[1].Trim()))
                    tbSubject.Text = Faxadressat.Trim();
            }
            // Setting the text raises cbNumber_TextChanged, which may fill the subject again from
            // the new addressee.
            cbNumber.Text = Faxnumber + "; " + Faxadressat;
        }

        private void cbNumber_TextChanged(object sender, EventArgs e)
        {   // String "number.t; kw" - fails if not ok
            // if a subject exists do not try to modify..
            String[] FaxNumberFull = cbNumber.Text.Split(';');
            // For example "0301234; Office" puts "Office" into an empty subject, or into any
            // subject when bFlagOverwriteSubject is set.
            if (FaxNumberFull.Length > 1)
            {
                // subject already filled
                if ((tbSubject.Text.Length == 0) || (bFlagOverwriteSubject))
                    tbSubject.Text = FaxNumberFull[1].Trim();
            }
            // Flag only necessary at Moment of Selection
            // from here -0> subject not overwriten
            bFlagOverwriteSubject = false;
        }

        private void cbNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {   // if Selected Item commited 
            // SelectionChangeCommitted comes before the text changes, so the check still compares
            // the subject with the old addressee.
            if (sender == cbNumber)
            {
                checkSubjectEqualNumber();
            }
        }

        // Digits
        private string GetNextSegment(ref string rest)
        {
            // Takes the leading run of digits off rest, for example "49 536" returns "49" and
            // leaves " 536"; if rest starts with a non-digit, it returns "" and leaves rest
            // unchanged. char.IsDigit also accepts non-ASCII digits.
            String result = "";
            foreach (char ch in rest)
            {
                if (!char.IsDigit(ch))
                    break;
                result = result + ch;
            }
            rest = rest.Substring(result.Length);
            return result;
        }

        // Decode Segment
        private string GetInternational(ref string rest)
        {
            // Reads the digits after a '+' or after InternationalPrefix as the country code and
            // strips them from rest; otherwise it returns "" and leaves rest only trimmed. With
            // InternationalPrefix "00", "0049 30" gives "49" and "+41 1" gives "41". rest must not
            // be empty, since its first character is read before any length check.
            String international = "";
            rest=rest.Trim();
            if (rest.Substring(0, 1) == "+")
            {
                rest = rest.Substring(1);
                international = GetNextSegment(ref rest);
            }
            else if (rest.IndexOf(InternationalPrefix) == 0)
            {
                if (InternationalPrefix.Length > 0)
                    rest = rest.Substring(InternationalPrefix.Length);
                international = GetNextSegment(ref rest);
            }
            return international;    
        }

        /// <summary>
        /// DragDrop in HotKey zusammen mit Druckaufnahme-Taste
        /// Button: Aufnahme startet chronologische Sammlung von Drucktätigkeiten
        /// </summary>
        private void btnRecordAnlagen_Click(object sender, EventArgs e)
        {
            // stop wenn kurz zuvor automatisch aktiv - automatik schlägt manual
            if (!DragDropPrint.bAufnahmeModusManual && DragDropPrint.isArchivePrintActive())
            {
                // If recording was started automatically and not by hand, a click stops it;
                // otherwise it toggles manual recording and resets the flag when startArchivePrint
                // reports failure.
                DragDropPrint.stopArchivePrint(true);
            }
            else
            {
                // manueller toggle
                DragDropPrint.bAufnahmeModusManual = !DragDropPrint.bAufnahmeModusManual;
                if (DragDropPrint.bAufnahmeModusManual)
                {
                    if (!DragDropPrint.startArchivePrint())
                        DragDropPrint.bAufnahmeModusManual = false;
                }
                else
                    DragDropPrint.stopArchivePrint(false);
            }
            // Updates the blinking at once so the button shows the new state.
            setRecordBlinker();
        }

        private void cbAnlagen_DragDrop(object sender, DragEventArgs e)
        {
            // The paths of the dropped files go to DragDropPrint.insertAndStartQueueElements.
            String[] data = (String[])e.Data.GetData(DataFormats.FileDrop);
            DragDropPrint.insertAndStartQueueElements(data);
            setRecordBlinker();
        }

        private void cbAnlagen_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; for anything else the effect stays None and the drop
            // is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void tmrAufnahme_Tick(object sender, EventArgs e)
        {
            // Blinken von rot(achtung also jedes zweite ist zu leuchtend) über weiß auf grau wär evt besser
            if (bLastBlink)
            {
                // After this tick the disabled image stays 200 ms and the recording image 400 ms;
                // the method is also called directly with null arguments.
                btnRecordAnlagen.Image = ZallaZa.Properties.Resources.recordDisabled32;
                tmrAufnahme.Interval = 200;
            }
            else
            {
                btnRecordAnlagen.Image = ZallaZa.Properties.Resources.record32;
                tmrAufnahme.Interval = 400;
            }
            bLastBlink = !bLastBlink;
        }

        public void setRecordBlinker()
        {
            // While recording, the timer starts with an 800 ms first interval and bLastBlink
            // false, so the direct tick below shows the recording image; otherwise the timer stops
            // and the direct tick shows the disabled image.
            if (DragDropPrint.bAufnahmeModusAuto() || DragDropPrint.bAufnahmeModusManual)
            {
                tmrAufnahme.Interval = 500 + 300;
                tmrAufnahme.Start();
                bLastBlink = false;
            }
            else
            {
                tmrAufnahme.Stop();

                bLastBlink = true;
            }
            //refresh immediately
            tmrAufnahme_Tick(null, null);
        }

        private void cbAnlagen_MouseDown(object sender, MouseEventArgs e)
        {
             // IndexFromPoint returns -1 over empty space, which clears the selection.
             cbAnlagen.SelectedIndex = cbAnlagen.IndexFromPoint(e.X, e.Y);
             if (cbAnlagen.SelectedIndex != -1)
             {
                 // selection of existing element => change context menu
                 if (e.Button == MouseButtons.Right)
                 {
                     foreach (var item in cbAnlagenContextMenu.Items)
                     {
                         ((ToolStripItem)item).Enabled = true;
                     }
                     cbAnlagenContextMenu.Show(Cursor.Position);
                 }
             }
             else
             {   // negativ list => different contect menu
                 if (e.Button == MouseButtons.Right)
                 {
                     foreach (ToolStripItem item in cbAnlagenContextMenu.Items)
                     {
                         // Over empty space only "select all" stays enabled, because the other
                         // commands need a selected row.
                         if (item.Name == "cbAnlagAllChecked")
                             item.Enabled = true;
                         else
                             item.Enabled = false;
                     }
                     cbAnlagenContextMenu.Show(Cursor.Position);
                 }
             }
        }

        private void cbAnlagView_Click(object sender, EventArgs e)
        {
            if (cbAnlagen.SelectedIndex != -1)
            {
                // Shows only the selected entry; nothing happens when no row is selected.
                string str = "\"" + SFFArchiv[cbAnlagen.SelectedIndex].ArchivFilename + "\"";
                PreviewFile(str);
            }
        }

        private void cbAnlagErase_Click(object sender, EventArgs e)
        {
            // Deletes the selected entry at once, without confirmation; the checks of the other
            // rows are restored by path.
            cbAnlagBackupCheckState();
            cbAnlagenItemLoeschen(new List<int>(new int[] { cbAnlagen.SelectedIndex }));
            cbAnlagRestoreCheckState();
        }

        private void cbAnlagAllChecked_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < cbAnlagen.Items.Count; i++)
            {
                cbAnlagen.SetItemChecked(i, true);
            }
        }

        private void tbPIN_KeyDown(object sender, KeyEventArgs e)
        {
            // The first key press removes the placeholder, so a new password is typed from
            // scratch.
            if (tbPIN.Text.Equals(Resource.PASSWORD_DUMMI))
                tbPIN.Text = "";
        }

        private void tbPIN_Enter(object sender, EventArgs e)
        {
            tbPIN.SelectAll();
        }

        private void tbPIN_MouseClick(object sender, MouseEventArgs e)
        {
            tbPIN.SelectAll();
        }

        private void cbNumberClear_Click(object sender, EventArgs e)
        {
            // The list is cleared in memory; the registry follows at the next Save.
            if (MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487070, lblNumber.Text), Resource.IDS_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                Destination.Clear();
        }

        private void cbHeadlineClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487070, lblHeadline.Text), Resource.IDS_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                Headline.Clear();
        }

        private void cbStationIdClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487070, lblStationId.Text), Resource.IDS_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                StationID.Clear();
        }

        private void cbEmailClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487070, lblEmail.Text), Resource.IDS_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                Email.Clear();
        }
        
        /// <summary>
        /// Take the number apart!
        /// </summary>
        /// <param name="num"></param>
        /// <param name="international"></param>
        /// <param name="areacode"></param>
        /// <param name="rest"></param>
        /// <returns></returns>

        private bool ParsePhoneNumber(ref string num, ref string international, ref string areacode, ref string rest)
        {
            // Splits a number into country code, area code and rest, and always returns true.
            // Three forms are handled: an area code in brackets, an area code before a slash, and
            // everything else.
            num = num.Trim();
            international = "";
            areacode = "";
            rest = "";
            // (0536) 123412-12
            // Vorwahl mit Klammer
            int i1 = num.IndexOf("(");
            int i2;
            // A bracket counts only when it is not the first character and the closing bracket
            // comes at least two characters later; "(0536) 123" therefore takes the general path.
            if (i1 > 0)
            {
                i2 = num.IndexOf(")");
                if (i2 > 0 && i2 > i1 + 1)
                {
                    string tmp = num.Substring(0, i1);
                    international = GetInternational(ref tmp);
                    areacode = tmp;
                    // For example "+49 (0536) 123412": tmp "+49 " gives international "49",
                    // areacode becomes "0536" and rest "123412".
                    areacode = areacode + num.Substring(i1 + 1, i2 - (i1 + 1)).Trim();
                    rest = num.Substring(i2 + 1, num.Length - i2 - 1).Trim();
                    return true;
                }
            }

            // // 0536 / 123412-12
            // Vorwahl getrennt durch /
            string num2;
            // i can be '0' - so do NOT restart IndexOf search else normal test will fail..
            i1 = num.IndexOf("/");
            // The slash stays in rest, for example "0536 / 123412-12" gives num2 "0536" and rest
            // "/ 123412-12"; ConvertNumber removes such characters only when MakeCanonic is set.
            if ( i1 > 0 )
            {
                rest = num.Substring(i1).Trim();
                num2 = num.Substring(0, i1).Trim();
            }
            else
                num2 = num;
            // normal situation
            {
                // 053612424-1706
                //Plusnummer?
                international = GetInternational(ref num2).Trim();

                // Rest soll jetzt ohne blöde Klammern sein..
                areacode = num2.Trim();
                // Whatever follows the country code becomes areacode, so without bracket or slash
                // the whole local number sits in areacode and rest stays empty.
                return true;
            }
        }

        private string ConvertNumber(string num)
        {
            // With none of the four filters enabled the input is returned unchanged, without
            // parsing.
            if (!RemoveInternational && !RemoveZero && !InsertZero && !MakeCanonic)
                return num;

            String national = "";
            String areacode = "";
            String rest = "";
            String temp = "";

            ParsePhoneNumber(ref num, ref national, ref areacode, ref rest);
            
            // For example, with LocalInternational "49", "+49 (0536) 123412" drops its country
            // code and is treated as a national number.
            if ( RemoveInternational && national == LocalInternational )
                national = "";
            // Applies only when a country code remains and the area code is longer than two
            // characters and starts with 0, for example "0536" becomes "536".
            if ( RemoveZero && national != "" && areacode.Length > 2 && areacode.Substring(0,1) == "0" )
                areacode = areacode.Substring(1);
            // Applies only without a country code, when the area code is longer than five
            // characters and does not start with 0, for example "536123412" becomes "0536123412".
            if ( InsertZero && national == "" && areacode.Length > 5 && areacode.Substring(0,1) != "0")
                areacode = "0" + areacode;

            // Traced with LocalInternational "41" and InternationalPrefix "00": "+49 (0536)
            // 123412" keeps national "49", areacode becomes "536", and the result is
            // "0049536123412".
            if (MakeCanonic)
            {
                if (national.Length > 0)
                    national = InternationalPrefix + national;

                temp = StripNonNumeric(national + areacode + rest);
            }
            else
            {
                if (national.Length > 0)
                    national = InternationalPrefix + national;

                // Without MakeCanonic the separators remain, for example "0536 / 123412-12" gives
                // "0536/ 123412-12".
                temp = national + areacode + rest;
            }

            return temp;
        }

        /// <summary>
        /// Encrypt the password for the current user (DPAPI)
        /// </summary>
        private byte[] Encrypt(string encrypted)
        {
            // An empty password gives an empty array, which the rest of the class reads as no
            // password.
            byte[] encryptedBytes = new byte[0];
            if (encrypted.Length > 0)
            {
                try
                {
                    // Padded with spaces to 48 characters, so any password up to that length
                    // yields a blob of the same size; Decrypt's TrimEnd strips the padding, and
                    // with it any trailing spaces of the password.
                    byte[] toEncrypt = System.Text.Encoding.UTF8.GetBytes(encrypted.PadRight(48, ' '));

                    if (toEncrypt == null)
                        throw new System.ArgumentNullException("Buffer");

                    // With CurrentUser scope, only the same Windows account can decrypt the blob;
                    // under another account Decrypt gets a CryptographicException.
                    encryptedBytes = System.Security.Cryptography.ProtectedData.Protect(
                        toEncrypt, s_aditionalEntropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                }
                catch (CryptographicException ex)
                {
                    // On failure the error is logged and the empty array is returned, which later
                    // counts as no password.
                    lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
                }
            }
            return encryptedBytes;
        }

        /// <summary>
        /// Decrypt the password of the current user (DPAPI) from binary to string
        /// </summary>
        private string Decrypt(byte[] encrypted)
        {
            // Returns "" for null, empty or undecryptable input; decryption errors are logged to
            // lbError.
            string result = "";
            if ((encrypted != null) && (encrypted.Length != 0))
            {   // empty passwords wont decrypt
                try
                {
                    if (encrypted == null) throw new ArgumentNullException("Buffer");
                    byte[] plainBytes = System.Security.Cryptography.ProtectedData.Unprotect(
                        encrypted, s_aditionalEntropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                    result = System.Text.Encoding.UTF8.GetString(plainBytes).TrimEnd();
                }
                catch (CryptographicException ex)
                {
                    lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// #btnDatevSDD ruft eine Datev-Stammdaten-API Suche auf
        /// </summary>
        private void btnDatevSDD_Click(object sender, EventArgs e)
        {
            // Wenn Subject == Number
            checkSubjectEqualNumber();

            try
            {
                Cursor tmpCursor = Cursor.Current;

                // The wait cursor covers only the construction of the search form, not the dialog
                // itself.
                Cursor.Current = Cursors.WaitCursor;
                FormDatevSDDsearch SDDFax = new FormDatevSDDsearch();
                Cursor.Current = tmpCursor;
                if (SDDFax.ShowDialog() == DialogResult.OK)
                {
                    InsertZero = cbInsertZero.Checked;
                    RemoveInternational = cbRemoveInternational.Checked;
                    RemoveZero = cbRemoveZero.Checked;
                    MakeCanonic = cbMakeCanonic.Checked;
                    LocalInternational = tbInternational.Text;
                    InternationalPrefix = tbPrefixInternational.Text;
                    // Without ';' the whole number is converted and the addressee appended; with
                    // ';' only the part before it is converted and the rest is kept, for example
                    // "030 123;2" gives ConvertNumber("030 123") + ";2 " + addressee.
                    if (SDDFax.FaxNumber.IndexOf(';') == -1 )
                        cbNumber.Text = ConvertNumber(SDDFax.FaxNumber) + "; " + SDDFax.FaxAdressat;
                    else
                        cbNumber.Text = ConvertNumber(SDDFax.FaxNumber.Substring(0, SDDFax.FaxNumber.IndexOf(';'))) + SDDFax.FaxNumber.Substring(SDDFax.FaxNumber.IndexOf(';')) + " " + SDDFax.FaxAdressat;
                        
                    // The subject is filled from the text after the first ';' only when it is
                    // empty.
                    if ((cbNumber.Text.IndexOf(';') != -1) && (tbSubject.Text.Length == 0))
                        tbSubject.Text = cbNumber.Text.Substring(cbNumber.Text.IndexOf(';') + 1).Trim();
                }
            }
            catch (Exception ex)
            {
                lbError.Items.Add(DateTime.Now.ToString(ErrorTimeFormat) + ex.Message);
            }
        }

        // uses # bFlagOverwriteSubject
        private bool checkSubjectEqualNumber()
        {
            // Stores and returns whether the subject equals the text after the first ';' of
            // cbNumber, for example subject "Office" with "0301234; Office" gives true; without
            // ';' the result is false.
            String[] FaxNumberFull = cbNumber.Text.Split(';');
            bFlagOverwriteSubject = false;
            if (FaxNumberFull.Length > 1)
            {   // Equals Subject the Fax Number? (from before Assistent)
                bFlagOverwriteSubject = (tbSubject.Text.Trim() == FaxNumberFull[1].Trim());
            }
            return bFlagOverwriteSubject;
        }

        /// <summary>
        /// Assistent für Minimalkonfiguration ausgelöst beim Aufruf von def assistent
        /// check Headline and EMail Address
        /// </summary>
        private void CallAssistent()
        {
            // The dialog is pre-filled with the current values; OK copies the results back, cancel
            // ends the process.
            FormAssistent FormAssistent = new FormAssistent();

            if (FormAssistent != null)
            {
                FormAssistent.DatevUmfeld = datev;
                FormAssistent.faxheader = cbHeadline.Text.Trim();
                FormAssistent.faxstation = cbStationId.Text.Trim();

                if (cbEmail.Text.Trim().Length > 0)
                {
                    // The email confirmation option is preset only when an email address is
                    // entered.
                    FormAssistent.bWithEmailConfirm = true;
                    FormAssistent.emailasdress = cbEmail.Text.Trim();
                }
                FormAssistent.username = tbIdentification.Text.TrimEnd();
                FormAssistent.password = tbPIN.Text.TrimEnd();
                FormAssistent.nebenstelle = tbMSN.Text.TrimEnd();

                FormAssistent.Config_To_Form();
            }

            if (FormAssistent.ShowDialog() == DialogResult.OK)
            {
                cbHeadline.Text = FormAssistent.faxheader;
                // New entries go to the front of their history; entries already present stay in
                // place, unlike Config_From_Form, which moves them.
                if (cbHeadline.Text.Trim().Length > 0 && Headline.IndexOf(cbHeadline.Text.Trim()) < 0)
                {
                    Headline.Insert(0, cbHeadline.Text.Trim());
                    cbHeadline.Text = Headline[0];
                }

                cbStationId.Text = FormAssistent.faxstation;
                if (cbStationId.Text.Trim().Length > 0 && StationID.IndexOf(cbStationId.Text.Trim()) < 0)
                {
                    StationID.Insert(0, cbStationId.Text.Trim());
                    cbStationId.Text = StationID[0];
                }

                if (FormAssistent.emailasdress.Trim().Length > 0)
                {
                    FormAssistent.bWithEmailConfirm = true;
                    cbEmail.Text = FormAssistent.emailasdress;
                    if (cbEmail.Text.Trim().Length > 0 && Email.IndexOf(cbEmail.Text.Trim()) < 0)
                    {
                        Email.Insert(0, cbEmail.Text.Trim());
                        cbEmail.Text = Email[0];
                    }
                }

                tbIdentification.Text = FormAssistent.username;
                // The password is copied back as plain text; Config_From_Form encrypts it later
                // unless it equals the placeholder.
                tbPIN.Text = FormAssistent.password;
                tbMSN.Text = FormAssistent.nebenstelle;
            }
            else
            {
                // Cancelling deletes the temporary fax file and ends the process without saving.
                if ((ParamSFFFile != null) && (ParamSFFFile.Length > 4) && File.Exists(ParamSFFFile))
                {   // outtemp folder
                    File.Delete(ParamSFFFile);
                }
                Environment.Exit(0);
            }
        }

        private void btn_Einrichtung_Click(object sender, EventArgs e)
        {
			CallAssistent();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
            // Same help file path as in the constructor.
            string HelpFile = Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase), "ZallaZa.chm");
            Help.ShowHelp(this, HelpFile);
		}

		private bool Check_Number(string num)
		{
			// Accepts only digits, space, '+', '(', ')', '-' and '/', with at least two digits:
			// "+49 (30) 12-3" passes, "1" fails and "030.123" fails on the dot; empty input fails.
			String digits = "0123456789";
			String allowed = " +()-/" + digits;
			int fnDigits = 0;
			bool boAllAllowed = true;
			num.Trim();

			foreach (char ch in num)
			{
				if (digits.Contains(ch))
					fnDigits++;
				if (!allowed.Contains(ch))
					boAllAllowed = false;
			}
			if (fnDigits < 2)
				boAllAllowed = false;
			return boAllAllowed;
		}


		private bool bcheckmail()
		{
			// prüft die Gültigkeit des Adressen 
			string[] emails = cbEmail.Text.Split(new char[] { ';', ',' });
			bool boRet = false;
			string testemail = "";
			try
			{
				foreach (string email in emails)
				{
					testemail = email;
					ClassTECheck TECheckEmail = new ClassTECheck();
					boRet = TECheckEmail.CheckMailAddress(testemail, "");
				}
			}
			catch (Exception ex)
			{
				boRet = false;
				MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487001, testemail, ex.Message), Resource.IDS_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return boRet;
		}

		private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Maps each tab to its help topic id: send tab "6", archive tab "61", user settings
			// "62", global settings "63", status "64".
			if (tcMain.SelectedTab == tabPageStatus)
				HelpContext = "64";
			else
				if (tcMain.SelectedTab == tabSenden)
				HelpContext = "6";
            else
                if (tcMain.SelectedTab == tabAnlagen)
                HelpContext = "61";
            else
                if (tcMain.SelectedTab == tabPage3)
                HelpContext = "62";
            else
                if (tcMain.SelectedTab == tabPage4)
                HelpContext = "63";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Standard designer cleanup of the component container before the base class disposes
			// the form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Container for components such as the timer, the context menu and the tooltip, disposed
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tcMain;
		private System.Windows.Forms.TabPage tabSenden;
		private System.Windows.Forms.TabPage tabAnlagen;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button buttonAnlangeSpeichern;
		private System.Windows.Forms.Button btnFaxPreview;
		private System.Windows.Forms.Button btnFaxSend;
		private System.Windows.Forms.DateTimePicker dtTime;
		private System.Windows.Forms.DateTimePicker dtDate;
		private System.Windows.Forms.NumericUpDown nudRetries;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cbEmail;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.ComboBox cbStationId;
		private System.Windows.Forms.Label lblStationId;
		private System.Windows.Forms.Label lblHeadline;
		private System.Windows.Forms.TextBox tbSubject;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblNumber;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Button btnAnlagenAktualisieren;
		private System.Windows.Forms.Button btnAnlagenLoeschen;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.Button btnPreviewArchiv;
		/// <summary>
		/// Bound to SFFArchiv in Config_To_Form; accepts dropped files and checks a row on a single
		/// click.
		/// </summary>
		private System.Windows.Forms.CheckedListBox cbAnlagen;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox tbIdentification;
		private System.Windows.Forms.Label labelBenutzerName;
		private System.Windows.Forms.TextBox tbPIN;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox tbMSN;
		private System.Windows.Forms.Label labelMSN;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox tbAltFaxServer;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbFaxServer;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox cbHeadline;
		private System.Windows.Forms.ComboBox cbNumber;
		private System.Windows.Forms.TextBox tbPrefixInternational;
		private System.Windows.Forms.CheckBox cbMakeCanonic;
		private System.Windows.Forms.CheckBox cbInsertZero;
		private System.Windows.Forms.CheckBox cbRemoveZero;
		private System.Windows.Forms.TextBox tbInternational;
		private System.Windows.Forms.CheckBox cbRemoveInternational;
		private System.Windows.Forms.CheckBox cbDeferred;
		private System.Windows.Forms.GroupBox gbFaxHandling;
		private System.Windows.Forms.Label lblURL;
		/// <summary>
		/// The order of the three items matches the WebInterface values 0, 1 and 2.
		/// </summary>
		private System.Windows.Forms.ComboBox cbWebInterface;
		private System.Windows.Forms.TextBox tbWebURL;
		private System.Windows.Forms.Button btn_Einrichtung;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.TabPage tabPageStatus;
		/// <summary>
		/// Collects timestamped error and status lines; FaxSend clears it after a successful
		/// upload.
		/// </summary>
		private System.Windows.Forms.ListBox lbError;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button btnDatevIDD;
		private System.Windows.Forms.Button btnDatevSDD;
		private System.Windows.Forms.Button btnOutlook;
		private System.Windows.Forms.Button btnRecordAnlagen;
		/// <summary>
		/// Drives the blinking of the record button while recording is active.
		/// </summary>
		private System.Windows.Forms.Timer tmrAufnahme;
		private System.Windows.Forms.ContextMenuStrip cbAnlagenContextMenu;
		private System.Windows.Forms.ToolStripMenuItem cbAnlagView;
		private System.Windows.Forms.ToolStripMenuItem cbAnlagErase;
		private System.Windows.Forms.ToolStripMenuItem cbAnlagEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem cbAnlagAllChecked;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button cbEmailClear;
		private System.Windows.Forms.Button cbStationIdClear;
		private System.Windows.Forms.Button cbHeadlineClear;
		private System.Windows.Forms.Button cbNumberClear;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tabSenden = new System.Windows.Forms.TabPage();
			this.cbEmailClear = new System.Windows.Forms.Button();
			this.cbStationIdClear = new System.Windows.Forms.Button();
			this.cbHeadlineClear = new System.Windows.Forms.Button();
			this.cbNumberClear = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.btnDatevIDD = new System.Windows.Forms.Button();
			this.btnDatevSDD = new System.Windows.Forms.Button();
			this.btnOutlook = new System.Windows.Forms.Button();
			this.btn_Einrichtung = new System.Windows.Forms.Button();
			this.cbDeferred = new System.Windows.Forms.CheckBox();
			this.cbHeadline = new System.Windows.Forms.ComboBox();
			this.cbNumber = new System.Windows.Forms.ComboBox();
			this.buttonAnlangeSpeichern = new System.Windows.Forms.Button();
			this.btnFaxPreview = new System.Windows.Forms.Button();
			this.btnFaxSend = new System.Windows.Forms.Button();
			this.dtTime = new System.Windows.Forms.DateTimePicker();
			this.dtDate = new System.Windows.Forms.DateTimePicker();
			this.nudRetries = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.cbEmail = new System.Windows.Forms.ComboBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.cbStationId = new System.Windows.Forms.ComboBox();
			this.lblStationId = new System.Windows.Forms.Label();
			this.lblHeadline = new System.Windows.Forms.Label();
			this.tbSubject = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblNumber = new System.Windows.Forms.Label();
			this.tabAnlagen = new System.Windows.Forms.TabPage();
			this.btnRecordAnlagen = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnAnlagenAktualisieren = new System.Windows.Forms.Button();
			this.btnRename = new System.Windows.Forms.Button();
			this.btnAnlagenLoeschen = new System.Windows.Forms.Button();
			this.btnPreviewArchiv = new System.Windows.Forms.Button();
			this.cbAnlagen = new System.Windows.Forms.CheckedListBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbIdentification = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.tbPIN = new System.Windows.Forms.TextBox();
			this.labelBenutzerName = new System.Windows.Forms.Label();
			this.tbMSN = new System.Windows.Forms.TextBox();
			this.labelMSN = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.gbFaxHandling = new System.Windows.Forms.GroupBox();
			this.lblURL = new System.Windows.Forms.Label();
			this.cbWebInterface = new System.Windows.Forms.ComboBox();
			this.tbWebURL = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.tbPrefixInternational = new System.Windows.Forms.TextBox();
			this.cbMakeCanonic = new System.Windows.Forms.CheckBox();
			this.cbInsertZero = new System.Windows.Forms.CheckBox();
			this.cbRemoveZero = new System.Windows.Forms.CheckBox();
			this.tbInternational = new System.Windows.Forms.TextBox();
			this.cbRemoveInternational = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tbAltFaxServer = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbFaxServer = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.tabPageStatus = new System.Windows.Forms.TabPage();
			this.lbError = new System.Windows.Forms.ListBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.tmrAufnahme = new System.Windows.Forms.Timer(this.components);
			this.cbAnlagenContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cbAnlagView = new System.Windows.Forms.ToolStripMenuItem();
			this.cbAnlagEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cbAnlagErase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.cbAnlagAllChecked = new System.Windows.Forms.ToolStripMenuItem();
			this.btnHelp = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tcMain.SuspendLayout();
			this.tabSenden.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRetries)).BeginInit();
			this.tabAnlagen.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.gbFaxHandling.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageStatus.SuspendLayout();
			this.cbAnlagenContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMain
			// 
			this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcMain.Controls.Add(this.tabSenden);
			this.tcMain.Controls.Add(this.tabAnlagen);
			this.tcMain.Controls.Add(this.tabPage3);
			this.tcMain.Controls.Add(this.tabPage4);
			this.tcMain.Controls.Add(this.tabPageStatus);
			this.tcMain.Location = new System.Drawing.Point(12, 12);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(760, 325);
			this.tcMain.TabIndex = 0;
			this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
			// 
			// tabSenden
			// 
			this.tabSenden.AutoScroll = true;
			this.tabSenden.Controls.Add(this.cbEmailClear);
			this.tabSenden.Controls.Add(this.cbStationIdClear);
			this.tabSenden.Controls.Add(this.cbHeadlineClear);
			this.tabSenden.Controls.Add(this.cbNumberClear);
			this.tabSenden.Controls.Add(this.groupBox5);
			this.tabSenden.Controls.Add(this.btn_Einrichtung);
			this.tabSenden.Controls.Add(this.cbDeferred);
			this.tabSenden.Controls.Add(this.cbHeadline);
			this.tabSenden.Controls.Add(this.cbNumber);
			this.tabSenden.Controls.Add(this.buttonAnlangeSpeichern);
			this.tabSenden.Controls.Add(this.btnFaxPreview);
			this.tabSenden.Controls.Add(this.btnFaxSend);
			this.tabSenden.Controls.Add(this.dtTime);
			this.tabSenden.Controls.Add(this.dtDate);
			this.tabSenden.Controls.Add(this.nudRetries);
			this.tabSenden.Controls.Add(this.label6);
			this.tabSenden.Controls.Add(this.cbEmail);
			this.tabSenden.Controls.Add(this.lblEmail);
			this.tabSenden.Controls.Add(this.cbStationId);
			this.tabSenden.Controls.Add(this.lblStationId);
			this.tabSenden.Controls.Add(this.lblHeadline);
			this.tabSenden.Controls.Add(this.tbSubject);
			this.tabSenden.Controls.Add(this.label2);
			this.tabSenden.Controls.Add(this.lblNumber);
			this.tabSenden.Location = new System.Drawing.Point(4, 22);
			this.tabSenden.Name = "tabSenden";
			this.tabSenden.Padding = new System.Windows.Forms.Padding(3);
			this.tabSenden.Size = new System.Drawing.Size(752, 299);
			this.tabSenden.TabIndex = 0;
			this.tabSenden.Text = "Versand";
			this.tabSenden.UseVisualStyleBackColor = true;
			// 
			// cbEmailClear
			// 
			this.cbEmailClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbEmailClear.Image = ZallaZa.Properties.Resources.FI_Loeschen_16x16;
			this.cbEmailClear.Location = new System.Drawing.Point(550, 166);
			this.cbEmailClear.Name = "cbEmailClear";
			this.cbEmailClear.Size = new System.Drawing.Size(22, 23);
			this.cbEmailClear.TabIndex = 30;
			this.cbEmailClear.UseVisualStyleBackColor = true;
			this.cbEmailClear.Click += new System.EventHandler(this.cbEmailClear_Click);
			// 
			// cbStationIdClear
			// 
			this.cbStationIdClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbStationIdClear.Image = ZallaZa.Properties.Resources.FI_Loeschen_16x16;
			this.cbStationIdClear.Location = new System.Drawing.Point(550, 130);
			this.cbStationIdClear.Name = "cbStationIdClear";
			this.cbStationIdClear.Size = new System.Drawing.Size(22, 23);
			this.cbStationIdClear.TabIndex = 29;
			this.cbStationIdClear.UseVisualStyleBackColor = true;
			this.cbStationIdClear.Click += new System.EventHandler(this.cbStationIdClear_Click);
			// 
			// cbHeadlineClear
			// 
			this.cbHeadlineClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbHeadlineClear.Image = ZallaZa.Properties.Resources.FI_Loeschen_16x16;
			this.cbHeadlineClear.Location = new System.Drawing.Point(550, 93);
			this.cbHeadlineClear.Name = "cbHeadlineClear";
			this.cbHeadlineClear.Size = new System.Drawing.Size(22, 23);
			this.cbHeadlineClear.TabIndex = 28;
			this.cbHeadlineClear.UseVisualStyleBackColor = true;
			this.cbHeadlineClear.Click += new System.EventHandler(this.cbHeadlineClear_Click);
			// 
			// cbNumberClear
			// 
			this.cbNumberClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNumberClear.Image = ZallaZa.Properties.Resources.FI_Loeschen_16x16;
			this.cbNumberClear.Location = new System.Drawing.Point(550, 15);
			this.cbNumberClear.Name = "cbNumberClear";
			this.cbNumberClear.Size = new System.Drawing.Size(22, 23);
			this.cbNumberClear.TabIndex = 27;
			this.cbNumberClear.UseVisualStyleBackColor = true;
			this.cbNumberClear.Click += new System.EventHandler(this.cbNumberClear_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.btnDatevIDD);
			this.groupBox5.Controls.Add(this.btnDatevSDD);
			this.groupBox5.Controls.Add(this.btnOutlook);
			this.groupBox5.Location = new System.Drawing.Point(578, 15);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(155, 172);
			this.groupBox5.TabIndex = 26;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Adressenauswahl";
			// 
			// btnDatevIDD
			// 
			this.btnDatevIDD.Image = ZallaZa.Properties.Resources.FI_Stammdaten_16x16;
			this.btnDatevIDD.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDatevIDD.Location = new System.Drawing.Point(6, 78);
			this.btnDatevIDD.Name = "btnDatevIDD";
			this.btnDatevIDD.Size = new System.Drawing.Size(140, 23);
			this.btnDatevIDD.TabIndex = 16;
			this.btnDatevIDD.Text = "   Datev-Institute";
			this.btnDatevIDD.UseVisualStyleBackColor = true;
			this.btnDatevIDD.Click += new System.EventHandler(this.btnDatevIDD_Click);
			// 
			// btnDatevSDD
			// 
			this.btnDatevSDD.Image = ZallaZa.Properties.Resources.FI_Stammdaten_16x16;
			this.btnDatevSDD.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDatevSDD.Location = new System.Drawing.Point(6, 33);
			this.btnDatevSDD.Name = "btnDatevSDD";
			this.btnDatevSDD.Size = new System.Drawing.Size(140, 23);
			this.btnDatevSDD.TabIndex = 15;
			this.btnDatevSDD.Text = "   Datev-Stammdaten";
			this.btnDatevSDD.UseVisualStyleBackColor = true;
			this.btnDatevSDD.Click += new System.EventHandler(this.btnDatevSDD_Click);
			// 
			// btnOutlook
			// 
			this.btnOutlook.Image = ZallaZa.Properties.Resources.FI_Kontakt_16x16;
			this.btnOutlook.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnOutlook.Location = new System.Drawing.Point(6, 115);
			this.btnOutlook.Name = "btnOutlook";
			this.btnOutlook.Size = new System.Drawing.Size(140, 23);
			this.btnOutlook.TabIndex = 17;
			this.btnOutlook.Text = "Outlook";
			this.btnOutlook.UseVisualStyleBackColor = true;
			this.btnOutlook.Click += new System.EventHandler(this.btnOutlook_Click);
			// 
			// btn_Einrichtung
			// 
			this.btn_Einrichtung.Image = ZallaZa.Properties.Resources.FI_Eigenschaften_16x16;
			this.btn_Einrichtung.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_Einrichtung.Location = new System.Drawing.Point(582, 270);
			this.btn_Einrichtung.Name = "btn_Einrichtung";
			this.btn_Einrichtung.Size = new System.Drawing.Size(140, 23);
			this.btn_Einrichtung.TabIndex = 13;
			this.btn_Einrichtung.Text = "Einrichtung";
			this.btn_Einrichtung.UseVisualStyleBackColor = true;
			this.btn_Einrichtung.Visible = false;
			this.btn_Einrichtung.Click += new System.EventHandler(this.btn_Einrichtung_Click);
			// 
			// cbDeferred
			// 
			this.cbDeferred.AutoSize = true;
			this.cbDeferred.Location = new System.Drawing.Point(12, 239);
			this.cbDeferred.Name = "cbDeferred";
			this.cbDeferred.Size = new System.Drawing.Size(117, 17);
			this.cbDeferred.TabIndex = 7;
			this.cbDeferred.Text = "zeitversetzt senden";
			this.cbDeferred.UseVisualStyleBackColor = true;
			// 
			// cbHeadline
			// 
			this.cbHeadline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbHeadline.FormattingEnabled = true;
			this.cbHeadline.Location = new System.Drawing.Point(145, 93);
			this.cbHeadline.Name = "cbHeadline";
			this.cbHeadline.Size = new System.Drawing.Size(406, 21);
			this.cbHeadline.TabIndex = 3;
			// 
			// cbNumber
			// 
			this.cbNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNumber.FormattingEnabled = true;
			this.cbNumber.Location = new System.Drawing.Point(145, 15);
			this.cbNumber.Name = "cbNumber";
			this.cbNumber.Size = new System.Drawing.Size(406, 21);
			this.cbNumber.TabIndex = 1;
			this.cbNumber.SelectionChangeCommitted += new System.EventHandler(this.cbNumber_SelectionChangeCommitted);
			this.cbNumber.TextChanged += new System.EventHandler(this.cbNumber_TextChanged);
			// 
			// buttonAnlangeSpeichern
			// 
			this.buttonAnlangeSpeichern.Image = ZallaZa.Properties.Resources.FI_Anhang_Hinzufuegen_16x16;
			this.buttonAnlangeSpeichern.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonAnlangeSpeichern.Location = new System.Drawing.Point(391, 270);
			this.buttonAnlangeSpeichern.Name = "buttonAnlangeSpeichern";
			this.buttonAnlangeSpeichern.Size = new System.Drawing.Size(140, 23);
			this.buttonAnlangeSpeichern.TabIndex = 12;
			this.buttonAnlangeSpeichern.Text = "Als Anlage speichern";
			this.buttonAnlangeSpeichern.UseVisualStyleBackColor = true;
			this.buttonAnlangeSpeichern.Click += new System.EventHandler(this.btnSaveAsAnlage_Click);
			// 
			// btnFaxPreview
			// 
			this.btnFaxPreview.Image = ZallaZa.Properties.Resources.FI_Alle_Seiten_16x16;
			this.btnFaxPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnFaxPreview.Location = new System.Drawing.Point(200, 270);
			this.btnFaxPreview.Name = "btnFaxPreview";
			this.btnFaxPreview.Size = new System.Drawing.Size(140, 23);
			this.btnFaxPreview.TabIndex = 11;
			this.btnFaxPreview.Text = "Vorschau";
			this.btnFaxPreview.UseVisualStyleBackColor = true;
			this.btnFaxPreview.Click += new System.EventHandler(this.btn_Preview_Click);
			// 
			// btnFaxSend
			// 
			this.btnFaxSend.Image = ZallaZa.Properties.Resources.FI_Weitergeben_16x16;
			this.btnFaxSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnFaxSend.Location = new System.Drawing.Point(9, 270);
			this.btnFaxSend.Name = "btnFaxSend";
			this.btnFaxSend.Size = new System.Drawing.Size(140, 23);
			this.btnFaxSend.TabIndex = 10;
			this.btnFaxSend.Text = "Fax senden";
			this.btnFaxSend.UseVisualStyleBackColor = true;
			this.btnFaxSend.Click += new System.EventHandler(this.btnFaxSend_Click);
			// 
			// dtTime
			// 
			this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtTime.Location = new System.Drawing.Point(264, 237);
			this.dtTime.Name = "dtTime";
			this.dtTime.ShowUpDown = true;
			this.dtTime.Size = new System.Drawing.Size(112, 20);
			this.dtTime.TabIndex = 9;
			// 
			// dtDate
			// 
			this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtDate.Location = new System.Drawing.Point(145, 237);
			this.dtDate.Name = "dtDate";
			this.dtDate.Size = new System.Drawing.Size(101, 20);
			this.dtDate.TabIndex = 8;
			// 
			// nudRetries
			// 
			this.nudRetries.Location = new System.Drawing.Point(145, 204);
			this.nudRetries.Name = "nudRetries";
			this.nudRetries.Size = new System.Drawing.Size(101, 20);
			this.nudRetries.TabIndex = 6;
			this.nudRetries.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 206);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(107, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "Wahlwiederholungen";
			// 
			// cbEmail
			// 
			this.cbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbEmail.FormattingEnabled = true;
			this.cbEmail.Location = new System.Drawing.Point(145, 166);
			this.cbEmail.Name = "cbEmail";
			this.cbEmail.Size = new System.Drawing.Size(406, 21);
			this.cbEmail.TabIndex = 5;
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Location = new System.Drawing.Point(6, 166);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(91, 13);
			this.lblEmail.TabIndex = 8;
			this.lblEmail.Text = "Email-Bestätigung";
			// 
			// cbStationId
			// 
			this.cbStationId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbStationId.FormattingEnabled = true;
			this.cbStationId.Location = new System.Drawing.Point(145, 130);
			this.cbStationId.Name = "cbStationId";
			this.cbStationId.Size = new System.Drawing.Size(406, 21);
			this.cbStationId.TabIndex = 4;
			// 
			// lblStationId
			// 
			this.lblStationId.AutoSize = true;
			this.lblStationId.Location = new System.Drawing.Point(6, 130);
			this.lblStationId.Name = "lblStationId";
			this.lblStationId.Size = new System.Drawing.Size(106, 13);
			this.lblStationId.TabIndex = 6;
			this.lblStationId.Text = "Fax-Stations-Adresse";
			// 
			// lblHeadline
			// 
			this.lblHeadline.AutoSize = true;
			this.lblHeadline.Location = new System.Drawing.Point(6, 96);
			this.lblHeadline.Name = "lblHeadline";
			this.lblHeadline.Size = new System.Drawing.Size(70, 13);
			this.lblHeadline.TabIndex = 4;
			this.lblHeadline.Text = "Fax-Kopfzeile";
			// 
			// tbSubject
			// 
			this.tbSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSubject.Location = new System.Drawing.Point(145, 48);
			this.tbSubject.Name = "tbSubject";
			this.tbSubject.Size = new System.Drawing.Size(406, 20);
			this.tbSubject.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Betreff";
			// 
			// lblNumber
			// 
			this.lblNumber.AutoSize = true;
			this.lblNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNumber.Location = new System.Drawing.Point(6, 15);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new System.Drawing.Size(95, 13);
			this.lblNumber.TabIndex = 0;
			this.lblNumber.Text = "Ziel-Faxnummer";
			// 
			// tabAnlagen
			// 
			this.tabAnlagen.Controls.Add(this.btnRecordAnlagen);
			this.tabAnlagen.Controls.Add(this.btnDown);
			this.tabAnlagen.Controls.Add(this.btnUp);
			this.tabAnlagen.Controls.Add(this.btnAnlagenAktualisieren);
			this.tabAnlagen.Controls.Add(this.btnRename);
			this.tabAnlagen.Controls.Add(this.btnAnlagenLoeschen);
			this.tabAnlagen.Controls.Add(this.btnPreviewArchiv);
			this.tabAnlagen.Controls.Add(this.cbAnlagen);
			this.tabAnlagen.Location = new System.Drawing.Point(4, 22);
			this.tabAnlagen.Name = "tabAnlagen";
			this.tabAnlagen.Padding = new System.Windows.Forms.Padding(3);
			this.tabAnlagen.Size = new System.Drawing.Size(752, 299);
			this.tabAnlagen.TabIndex = 1;
			this.tabAnlagen.Text = "Anlagen";
			this.tabAnlagen.UseVisualStyleBackColor = true;
			// 
			// btnRecordAnlagen
			// 
			this.btnRecordAnlagen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRecordAnlagen.Image = ZallaZa.Properties.Resources.recordDisabled32;
			this.btnRecordAnlagen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRecordAnlagen.Location = new System.Drawing.Point(412, 270);
			this.btnRecordAnlagen.Name = "btnRecordAnlagen";
			this.btnRecordAnlagen.Size = new System.Drawing.Size(120, 23);
			this.btnRecordAnlagen.TabIndex = 4;
			this.btnRecordAnlagen.Text = "Hinzufügen";
			this.btnRecordAnlagen.UseVisualStyleBackColor = true;
			this.btnRecordAnlagen.Click += new System.EventHandler(this.btnRecordAnlagen_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Image = ZallaZa.Properties.Resources.down_pro32;
			this.btnDown.Location = new System.Drawing.Point(720, 270);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(23, 23);
			this.btnDown.TabIndex = 7;
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Image = ZallaZa.Properties.Resources.up_pro32;
			this.btnUp.Location = new System.Drawing.Point(682, 270);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(23, 23);
			this.btnUp.TabIndex = 6;
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnAnlagenAktualisieren
			// 
			this.btnAnlagenAktualisieren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAnlagenAktualisieren.Image = ZallaZa.Properties.Resources.FI_Aktualisieren_16x16;
			this.btnAnlagenAktualisieren.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnlagenAktualisieren.Location = new System.Drawing.Point(277, 270);
			this.btnAnlagenAktualisieren.Name = "btnAnlagenAktualisieren";
			this.btnAnlagenAktualisieren.Size = new System.Drawing.Size(120, 23);
			this.btnAnlagenAktualisieren.TabIndex = 3;
			this.btnAnlagenAktualisieren.Text = "Aktualisieren";
			this.btnAnlagenAktualisieren.UseVisualStyleBackColor = true;
			this.btnAnlagenAktualisieren.Click += new System.EventHandler(this.btnAnlagenAktuallisieren_Click);
			// 
			// btnRename
			// 
			this.btnRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRename.Image = ZallaZa.Properties.Resources.FI_Bearbeiten_16x16;
			this.btnRename.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRename.Location = new System.Drawing.Point(547, 270);
			this.btnRename.Name = "btnRename";
			this.btnRename.Size = new System.Drawing.Size(120, 23);
			this.btnRename.TabIndex = 5;
			this.btnRename.Text = "Umbenennen";
			this.btnRename.UseVisualStyleBackColor = true;
			this.btnRename.Visible = false;
			this.btnRename.Click += new System.EventHandler(this.btnBearbeiten_Click);
			// 
			// btnAnlagenLoeschen
			// 
			this.btnAnlagenLoeschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAnlagenLoeschen.Image = ZallaZa.Properties.Resources.FI_Loeschen_16x16;
			this.btnAnlagenLoeschen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnlagenLoeschen.Location = new System.Drawing.Point(142, 270);
			this.btnAnlagenLoeschen.Name = "btnAnlagenLoeschen";
			this.btnAnlagenLoeschen.Size = new System.Drawing.Size(120, 23);
			this.btnAnlagenLoeschen.TabIndex = 2;
			this.btnAnlagenLoeschen.Text = "Löschen";
			this.btnAnlagenLoeschen.UseVisualStyleBackColor = true;
			this.btnAnlagenLoeschen.Click += new System.EventHandler(this.btnAnlagenLoeschen_Click);
			// 
			// btnPreviewArchiv
			// 
			this.btnPreviewArchiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPreviewArchiv.Image = ZallaZa.Properties.Resources.FI_Alle_Seiten_16x16;
			this.btnPreviewArchiv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPreviewArchiv.Location = new System.Drawing.Point(7, 270);
			this.btnPreviewArchiv.Name = "btnPreviewArchiv";
			this.btnPreviewArchiv.Size = new System.Drawing.Size(120, 23);
			this.btnPreviewArchiv.TabIndex = 1;
			this.btnPreviewArchiv.Text = "Vorschau";
			this.btnPreviewArchiv.UseVisualStyleBackColor = true;
			this.btnPreviewArchiv.Click += new System.EventHandler(this.btnPreviewArchiv_Click);
			// 
			// cbAnlagen
			// 
			this.cbAnlagen.AllowDrop = true;
			this.cbAnlagen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbAnlagen.CheckOnClick = true;
			this.cbAnlagen.FormattingEnabled = true;
			this.cbAnlagen.Location = new System.Drawing.Point(7, 7);
			this.cbAnlagen.Name = "cbAnlagen";
			this.cbAnlagen.Size = new System.Drawing.Size(739, 259);
			this.cbAnlagen.TabIndex = 0;
			this.cbAnlagen.DragDrop += new System.Windows.Forms.DragEventHandler(this.cbAnlagen_DragDrop);
			this.cbAnlagen.DragEnter += new System.Windows.Forms.DragEventHandler(this.cbAnlagen_DragEnter);
			this.cbAnlagen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbAnlagen_MouseDown);
			// 
			// tabPage3
			// 
			this.tabPage3.AutoScroll = true;
			this.tabPage3.Controls.Add(this.groupBox1);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(752, 299);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Benutzereinstellungen";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbIdentification);
			this.groupBox1.Controls.Add(this.labelPassword);
			this.groupBox1.Controls.Add(this.tbPIN);
			this.groupBox1.Controls.Add(this.labelBenutzerName);
			this.groupBox1.Controls.Add(this.tbMSN);
			this.groupBox1.Controls.Add(this.labelMSN);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(381, 165);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Benutzer-Daten";
			// 
			// tbIdentification
			// 
			this.tbIdentification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbIdentification.Location = new System.Drawing.Point(10, 75);
			this.tbIdentification.Name = "tbIdentification";
			this.tbIdentification.Size = new System.Drawing.Size(365, 20);
			this.tbIdentification.TabIndex = 2;
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(7, 98);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(50, 13);
			this.labelPassword.TabIndex = 2;
			this.labelPassword.Text = "Passwort";
			// 
			// tbPIN
			// 
			this.tbPIN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPIN.Location = new System.Drawing.Point(10, 114);
			this.tbPIN.Name = "tbPIN";
			this.tbPIN.PasswordChar = '*';
			this.tbPIN.Size = new System.Drawing.Size(365, 20);
			this.tbPIN.TabIndex = 3;
			this.tbPIN.UseSystemPasswordChar = true;
			this.tbPIN.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbPIN_MouseClick);
			this.tbPIN.Enter += new System.EventHandler(this.tbPIN_Enter);
			this.tbPIN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPIN_KeyDown);
			// 
			// labelBenutzerName
			// 
			this.labelBenutzerName.AutoSize = true;
			this.labelBenutzerName.Location = new System.Drawing.Point(7, 59);
			this.labelBenutzerName.Name = "labelBenutzerName";
			this.labelBenutzerName.Size = new System.Drawing.Size(75, 13);
			this.labelBenutzerName.TabIndex = 4;
			this.labelBenutzerName.Text = "Benutzername";
			// 
			// tbMSN
			// 
			this.tbMSN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMSN.Location = new System.Drawing.Point(10, 36);
			this.tbMSN.Name = "tbMSN";
			this.tbMSN.Size = new System.Drawing.Size(365, 20);
			this.tbMSN.TabIndex = 1;
			// 
			// labelMSN
			// 
			this.labelMSN.AutoSize = true;
			this.labelMSN.Location = new System.Drawing.Point(7, 20);
			this.labelMSN.Name = "labelMSN";
			this.labelMSN.Size = new System.Drawing.Size(63, 13);
			this.labelMSN.TabIndex = 0;
			this.labelMSN.Text = "Nebenstelle";
			// 
			// tabPage4
			// 
			this.tabPage4.AutoScroll = true;
			this.tabPage4.Controls.Add(this.gbFaxHandling);
			this.tabPage4.Controls.Add(this.groupBox4);
			this.tabPage4.Controls.Add(this.groupBox3);
			this.tabPage4.Controls.Add(this.groupBox2);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(752, 299);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Globale Einstellungen";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// gbFaxHandling
			// 
			this.gbFaxHandling.Controls.Add(this.lblURL);
			this.gbFaxHandling.Controls.Add(this.cbWebInterface);
			this.gbFaxHandling.Controls.Add(this.tbWebURL);
			this.gbFaxHandling.Location = new System.Drawing.Point(4, 246);
			this.gbFaxHandling.Name = "gbFaxHandling";
			this.gbFaxHandling.Size = new System.Drawing.Size(491, 50);
			this.gbFaxHandling.TabIndex = 3;
			this.gbFaxHandling.TabStop = false;
			this.gbFaxHandling.Text = "Fax-Versand-Handling";
			// 
			// lblURL
			// 
			this.lblURL.AutoSize = true;
			this.lblURL.Location = new System.Drawing.Point(212, 23);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(32, 13);
			this.lblURL.TabIndex = 2;
			this.lblURL.Text = "URL:";
			// 
			// cbWebInterface
			// 
			this.cbWebInterface.FormattingEnabled = true;
			this.cbWebInterface.Items.AddRange(new object[] {
            "Webseite nie aufrufen",
            "Webseite sofort aufrufen",
            "Webseite nach Versand aufrufen"});
			this.cbWebInterface.Location = new System.Drawing.Point(12, 20);
			this.cbWebInterface.Name = "cbWebInterface";
			this.cbWebInterface.Size = new System.Drawing.Size(187, 21);
			this.cbWebInterface.TabIndex = 9;
			// 
			// tbWebURL
			// 
			this.tbWebURL.Location = new System.Drawing.Point(248, 20);
			this.tbWebURL.Name = "tbWebURL";
			this.tbWebURL.Size = new System.Drawing.Size(237, 20);
			this.tbWebURL.TabIndex = 10;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.tbPrefixInternational);
			this.groupBox4.Controls.Add(this.cbMakeCanonic);
			this.groupBox4.Controls.Add(this.cbInsertZero);
			this.groupBox4.Controls.Add(this.cbRemoveZero);
			this.groupBox4.Controls.Add(this.tbInternational);
			this.groupBox4.Controls.Add(this.cbRemoveInternational);
			this.groupBox4.Location = new System.Drawing.Point(4, 117);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(491, 122);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Outlook-Rufnummern-Filter";
			// 
			// tbPrefixInternational
			// 
			this.tbPrefixInternational.Location = new System.Drawing.Point(406, 89);
			this.tbPrefixInternational.Name = "tbPrefixInternational";
			this.tbPrefixInternational.Size = new System.Drawing.Size(79, 20);
			this.tbPrefixInternational.TabIndex = 8;
			// 
			// cbMakeCanonic
			// 
			this.cbMakeCanonic.AutoSize = true;
			this.cbMakeCanonic.Checked = true;
			this.cbMakeCanonic.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMakeCanonic.Location = new System.Drawing.Point(7, 92);
			this.cbMakeCanonic.Name = "cbMakeCanonic";
			this.cbMakeCanonic.Size = new System.Drawing.Size(309, 17);
			this.cbMakeCanonic.TabIndex = 7;
			this.cbMakeCanonic.Text = "Direkt wählbare Rufnummern-Form herstellen (z.B. 0536389)";
			this.cbMakeCanonic.UseVisualStyleBackColor = true;
			// 
			// cbInsertZero
			// 
			this.cbInsertZero.AutoSize = true;
			this.cbInsertZero.Checked = true;
			this.cbInsertZero.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbInsertZero.Location = new System.Drawing.Point(7, 68);
			this.cbInsertZero.Name = "cbInsertZero";
			this.cbInsertZero.Size = new System.Drawing.Size(306, 17);
			this.cbInsertZero.TabIndex = 6;
			this.cbInsertZero.Text = "Führende 0 in der Vorwahl bei nationalen Rufen hinzufügen";
			this.cbInsertZero.UseVisualStyleBackColor = true;
			// 
			// cbRemoveZero
			// 
			this.cbRemoveZero.AutoSize = true;
			this.cbRemoveZero.Checked = true;
			this.cbRemoveZero.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRemoveZero.Location = new System.Drawing.Point(7, 44);
			this.cbRemoveZero.Name = "cbRemoveZero";
			this.cbRemoveZero.Size = new System.Drawing.Size(319, 17);
			this.cbRemoveZero.TabIndex = 5;
			this.cbRemoveZero.Text = "Führende 0 in der Vorwahl bei internationalen Rufen entfernen";
			this.cbRemoveZero.UseVisualStyleBackColor = true;
			// 
			// tbInternational
			// 
			this.tbInternational.Location = new System.Drawing.Point(406, 17);
			this.tbInternational.Name = "tbInternational";
			this.tbInternational.Size = new System.Drawing.Size(79, 20);
			this.tbInternational.TabIndex = 4;
			// 
			// cbRemoveInternational
			// 
			this.cbRemoveInternational.AutoSize = true;
			this.cbRemoveInternational.Checked = true;
			this.cbRemoveInternational.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRemoveInternational.Location = new System.Drawing.Point(7, 20);
			this.cbRemoveInternational.Name = "cbRemoveInternational";
			this.cbRemoveInternational.Size = new System.Drawing.Size(262, 17);
			this.cbRemoveInternational.TabIndex = 3;
			this.cbRemoveInternational.Text = "Internationale Kennung für lokales Land entfernen";
			this.cbRemoveInternational.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tbAltFaxServer);
			this.groupBox3.Controls.Add(this.label12);
			this.groupBox3.Location = new System.Drawing.Point(4, 61);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(491, 49);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Alternativer Fax-Server";
			// 
			// tbAltFaxServer
			// 
			this.tbAltFaxServer.Location = new System.Drawing.Point(111, 17);
			this.tbAltFaxServer.Name = "tbAltFaxServer";
			this.tbAltFaxServer.Size = new System.Drawing.Size(374, 20);
			this.tbAltFaxServer.TabIndex = 2;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(9, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(55, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "Hostname";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbFaxServer);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Location = new System.Drawing.Point(3, 14);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(492, 40);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Fax-Server";
			// 
			// tbFaxServer
			// 
			this.tbFaxServer.Location = new System.Drawing.Point(112, 12);
			this.tbFaxServer.Name = "tbFaxServer";
			this.tbFaxServer.Size = new System.Drawing.Size(374, 20);
			this.tbFaxServer.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(7, 20);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(55, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "Hostname";
			// 
			// tabPageStatus
			// 
			this.tabPageStatus.Controls.Add(this.lbError);
			this.tabPageStatus.Location = new System.Drawing.Point(4, 22);
			this.tabPageStatus.Name = "tabPageStatus";
			this.tabPageStatus.Size = new System.Drawing.Size(752, 299);
			this.tabPageStatus.TabIndex = 4;
			this.tabPageStatus.Text = "Status";
			this.tabPageStatus.UseVisualStyleBackColor = true;
			// 
			// lbError
			// 
			this.lbError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbError.FormattingEnabled = true;
			this.lbError.Location = new System.Drawing.Point(3, 3);
			this.lbError.Name = "lbError";
			this.lbError.Size = new System.Drawing.Size(746, 290);
			this.lbError.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(682, 343);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tmrAufnahme
			// 
			this.tmrAufnahme.Tick += new System.EventHandler(this.tmrAufnahme_Tick);
			// 
			// cbAnlagenContextMenu
			// 
			this.cbAnlagenContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cbAnlagView,
            this.cbAnlagEdit,
            this.toolStripSeparator1,
            this.cbAnlagErase,
            this.toolStripSeparator2,
            this.cbAnlagAllChecked});
			this.cbAnlagenContextMenu.Name = "cbAnlagenContextMenu";
			this.cbAnlagenContextMenu.Size = new System.Drawing.Size(159, 104);
			// 
			// cbAnlagView
			// 
			this.cbAnlagView.Image = ZallaZa.Properties.Resources.FI_Seitenansicht_16x16;
			this.cbAnlagView.Name = "cbAnlagView";
			this.cbAnlagView.Size = new System.Drawing.Size(158, 22);
			this.cbAnlagView.Text = "Anlage ansehen";
			this.cbAnlagView.Click += new System.EventHandler(this.cbAnlagView_Click);
			// 
			// cbAnlagEdit
			// 
			this.cbAnlagEdit.Image = ZallaZa.Properties.Resources.FI_Bearbeiten_16x16;
			this.cbAnlagEdit.Name = "cbAnlagEdit";
			this.cbAnlagEdit.Size = new System.Drawing.Size(158, 22);
			this.cbAnlagEdit.Text = "Umbenennen";
			this.cbAnlagEdit.Click += new System.EventHandler(this.btnBearbeiten_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(155, 6);
			// 
			// cbAnlagErase
			// 
			this.cbAnlagErase.Image = ZallaZa.Properties.Resources.FI_Anhang_Loeschen_16x16;
			this.cbAnlagErase.Name = "cbAnlagErase";
			this.cbAnlagErase.Size = new System.Drawing.Size(158, 22);
			this.cbAnlagErase.Text = "Löschen";
			this.cbAnlagErase.Click += new System.EventHandler(this.cbAnlagErase_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(155, 6);
			// 
			// cbAnlagAllChecked
			// 
			this.cbAnlagAllChecked.Image = ZallaZa.Properties.Resources.SI_Stapel_Ok_16x16;
			this.cbAnlagAllChecked.Name = "cbAnlagAllChecked";
			this.cbAnlagAllChecked.Size = new System.Drawing.Size(158, 22);
			this.cbAnlagAllChecked.Text = "Alles markieren";
			this.cbAnlagAllChecked.Click += new System.EventHandler(this.cbAnlagAllChecked_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnHelp.Image = ZallaZa.Properties.Resources.FI_Hilfe_16x16;
			this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnHelp.Location = new System.Drawing.Point(16, 341);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 2;
			this.btnHelp.Text = "&Hilfe";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(788, 376);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tcMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormMain";
			this.Text = "TE SendFax";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.FormMain_Shown);
			this.tcMain.ResumeLayout(false);
			this.tabSenden.ResumeLayout(false);
			this.tabSenden.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudRetries)).EndInit();
			this.tabAnlagen.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.gbFaxHandling.ResumeLayout(false);
			this.gbFaxHandling.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabPageStatus.ResumeLayout(false);
			this.cbAnlagenContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
