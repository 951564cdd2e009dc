/*
 * Lets the user pick an institution type from a context menu, browse institutions of that type in
 * a hosted browsing dialog, and then read the chosen record through a dynamic request to find its
 * standard fax number. InstituteGetFaxNumber stores the caller's callback in a static field and
 * shows the menu. The menu's click handler does the browsing, request and XML parsing, and hands
 * number and addressee back through that stored callback. The menu, the callback and the last
 * result live in static fields shared by all callers.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Datev.Sdd.Data.ClientInterfaces;
using Datev.Sdd.Ui.ClientAccessPoint;

namespace ZallaZa
{
	internal class InstituteBrowsing
	{
		/// <summary>
		/// Maps institution element names to short type codes and, for some types, to a branch
		/// element name.
		/// </summary>
		public static class InstitutionElementNames
		{
			//Auszug
			public static bool bFilialAnzeige(string InstitutsTyp)
			{
				// The type code is looked up in this space-separated list, so "KRK" gives true and
				// "FIN" gives false.
				string Typen = "BGS KRK BAN SVE";

				if (Typen.Contains(InstitutsTyp))
				{
					return true;
				}
				return false;
			}

			/*****************************/
			/* Liefert den Filialelement-Namen zum korrespondierenden Institutselement */
			public static string GetFiliale(string InstitutsTyp)
			{
				// Walks the rows until the null sentinel row, so "BAN" returns "BAF" and a code
				// that is not in the table returns "".
				for (int n = 0; InstitutsTypen[n, 0] != null; n++)
				{
					if (InstitutsTyp == InstitutsTypen[n, 1])
					{
						return InstitutsTypen[n, 2];
					}
				}
				return "";
			}


			/// <summary>
			/// Column 0 is the menu text, column 1 the type code sent as SelectionType, and column
			/// 2 the branch element name or "". The all-null last row ends every loop over this
			/// table and must stay last.
			/// </summary>
			public static readonly string[,] InstitutsTypen =
			{
				{"Ansprechpartner","ASP",""},
				{"Arbeitsagenturen","ARB",""},
				{"BerufsstaendischeOrganisationen","BST",""},
				{"Finanzaemter","FIN",""},
				{"Gemeinden","GEM",""},
				{"Oberfinanzdirektionen","OFD",""},
				{"Staatsanwaltschaften","STA",""},
				{"Berufsgenossenschaften","BGS","BGN"},
				{"Krankenkassen","KRK","KRG"},
				{"LandesverbaendeDerKrankenkassen","LVB",""},
				{"Versorgungswerke","VSW",""},
				{"Zusatzversorgungskassen","ZVK",""},
				{"IHK_HWKs","IHK",""},  //IHK_HWK
				{"IndividuelleAnschriften","INA",""},
				{"Kreditinstitute","BAN","BAF"},
				{"Schadensversicherungen","SVE","SVN"},
				{"Firmenbuchgerichte","FBG",""},
				{"Gerichte","FOG",""},
				{"OrdentlicheGerichte","GER",""},
				{"Fachgerichte","FAG",""},
				{null, null, null}
			};
		}


		//Auszug Ende
		static ContextMenu s_menu = null;
		/// <summary>
		/// Holds the last standard fax number that was found, and keeps it if a later lookup finds
		/// none.
		/// </summary>
		static string s_FaxNumber = "";         //string des Rückgabewertes
		static string s_FaxAdressat = "";        //Als string für den Kommunikationspartnerinfo Fax-Viewer in Frm_Main
		/// <summary>
		/// Set on each InstituteGetFaxNumber call, so a later call replaces the callback that
		/// earlier callers passed.
		/// </summary>
		static System.Action<string, string> s_callbackFaxnumber = null;

		private static ContextMenu GetMenuInstitute()
		{
			// The menu is built once and cached, so every later call shows the same items and
			// handlers.
			if (s_menu == null)
			{
				s_menu = new ContextMenu();

				for (int w = 0; InstitutionElementNames.InstitutsTypen[w, 0] != null; w++)
				{
					MenuItem item = new MenuItem();
					item.RadioCheck = false;
					item.Text = InstitutionElementNames.InstitutsTypen[w, 0];
					// The click handler reads the type code back from the Tag.
					item.Tag = InstitutionElementNames.InstitutsTypen[w, 1]; //Am Tag den Typ speichern
					item.Click += InstituteTypenItemClick;
					s_menu.MenuItems.Add(item);

				}
			}

			return s_menu;
		}

		/*****************************/
		/* Für die Typ-Liste.        */
		private static void InstituteTypenItemClick(object sender, EventArgs e)
		{
			// Runs the whole lookup when a menu item is clicked: browsing dialog, then record
			// read, then XML scan, then callback or message.
			string xmlHelpString = "";                               //String für <Field>-Initialisierung
			string instiString = "";                                 //String für <filter></filter> bei Instiutionsuche im jeweiligen Typ
			string instiType = ((MenuItem)sender).Tag.ToString();  //string des Typ der Institution, wird zur Filterung benutzt.
			if (instiType == null)
			{
				throw new ArgumentException("InstiuteSelectionType is empty");
			}
			if (instiType == "")
			{
				throw new ArgumentException("InstiuteSelectionType is empty");
			}

			IWindowPresentationService presentationService = new ServiceProvider().GetService(typeof(IWindowPresentationService)) as IWindowPresentationService;
			BrowsingInfoEx newData = new BrowsingInfoEx();
			newData.BrowsingType = "BrowsingType://Datev.Inst.Ui.Browsing/Institutionen";
			newData.SelectionType = instiType;

			//Hier die Option des Anzeigens von Filialen.
			if(InstitutionElementNames.bFilialAnzeige(instiType))
			{
				// Only types in the bFilialAnzeige list ask the dialog to include branches, with
				// main entries listed first.
				BrowsingInfoExCustomParameter par1 = new BrowsingInfoExCustomParameter();
				par1.Key = "Filialen";
				par1.Value = "true";
				newData.CustomParameters.Add(par1);

				BrowsingInfoExCustomParameter par2 = new BrowsingInfoExCustomParameter();
				par2.Key = "SubOrder";
				par2.Value = "MainFirst";
				newData.CustomParameters.Add(par2);
			}

			//Ender Option des Anzeigens von Filialen.

			newData.ShowDetails = true;
			// Only the first selected id is used. If the dialog is cancelled or returns no ids,
			// the handler returns without touching the fields or calling the callback.
			if (presentationService.ShowHostedBrowsing(newData) && newData.Ids != null)
			{
				instiString = newData.Ids[0].ToString();
			}
			else
			{
				return;
			}

			#region Bestimmung Kommunikationsad
			//
			// Production-Code beginnt hier
			//

			// Get the object services.
			IDataObjectAccess objectAccess = new ServiceProvider().GetService(typeof(IDataObjectAccess)) as IDataObjectAccess;

			// Eingeschränkt benutzbar.
			// Es können immer nur die filteredObjects übernommen werden .
			DynamicProxy service_contract = new DynamicProxy();
			// If the connection fails, the handler ends without any message.
			if (service_contract.Connect())
			{
				RequestHelperWrapper request_helper = service_contract.RequestHelper;  
				RequestHandlerWrapper request_handler = service_contract.RequestHandler;
				dynamic request = request_helper.CreateRequest();

				request.ContractIdentifier = "Datev.Inst.Contract.1.0";                      //DMS oder Best
				request.DataEnvironmentIdentifier = "Datev.DataEnvironment.Default";         //DMS oder Best
				request.InterfaceName = "Datev.Sdd.Data.ClientInterfaces.IDataObjectAccess";

				request.Method = "Read";

				//Filterstring auflösen.
				string[] instiStrings = instiString.Split(',');

				// An id with five comma-separated parts supplies its own element name. For
				// example, "X,a,b,c,d" gives ElementName "X" and filter "a,b,c,d". Any other id
				// keeps the menu's type code and is used whole as the filter.
				if (instiStrings.Length == 5)
				{
					instiType = instiStrings[0];
					instiString = instiStrings[1] + "," + instiStrings[2] + "," + instiStrings[3] + "," + instiStrings[4] ?? "";
					request.SetParameter("ElementName", instiType);
				}
				else
				{
					request.SetParameter("ElementName", instiType);
				}

				xmlHelpString = "<filter>" + instiString + "</filter>";	
				request.SetParameter("FilterExpression", xmlHelpString);

				bool bHasErrors = false;

				using (dynamic response = request_handler.Execute(request))
				{
					// A single message of type "Exception" skips all result handling, so neither
					// the callback nor the message box follows.
					foreach (dynamic message in response.Messages)
					{
						if (message.MessageType == "Exception")
						{
							bHasErrors = true;
						}
					}

					if (!bHasErrors)
					{
						if (response.HasData)
						{
							xmlHelpString = response.Data;

							XmlDocument doc = new XmlDocument();
							// With no resolver, the response XML cannot pull in external resources
							// while loading.
							doc.XmlResolver = null;
							doc.LoadXml(xmlHelpString);

							XmlNode node = null;
							XmlNode Bezeichnung1 = null;
							XmlNode Bezeichnung2 = null;
							XmlNode Titel= null;

							//Durchsuchen bis zur Kommunikation.
							foreach (System.Xml.XmlNode nodeN in doc.DocumentElement.ChildNodes)
							{
								// Stops at the first child subtree that holds a
								// "Kommunikationsinfos" node.
								node = RecursiveXMLsearch(nodeN, "Kommunikationsinfos");
								if (node != null)
								{
									break;
								}
							}

							if (node != null)
							{
								// Title and names are read from the siblings of the communication
								// node.
								Titel = node.ParentNode["Titel"];
								Bezeichnung1 = node.ParentNode["Bezeichnung1"];
								Bezeichnung2 = node.ParentNode["Bezeichnung2"];
							}

							//Sein Ausdruck um den Kommunikationsinfos
							s_FaxAdressat = "";
							// The parts are joined with a space before each name. With no Titel,
							// Bezeichnung1 "Stadt" and Bezeichnung2 "Amt", the result is " Stadt
							// Amt".
							if (Titel != null)
							{
								s_FaxAdressat = Titel.InnerText;
							}
							if (Bezeichnung1 != null)
							{
								s_FaxAdressat = s_FaxAdressat + " " + Bezeichnung1.InnerText;
							}
							if (Bezeichnung2 != null)
							{
								s_FaxAdressat = s_FaxAdressat + " " + Bezeichnung2.InnerText;
							}

							bool bStandardFax = false;
							if (node != null)
							{
								foreach (System.Xml.XmlNode childNode in node.ChildNodes)
								{
									// An entry counts when MediumPro is "5" and
									// KennzeichenStandard is "1". The loop does not stop at a
									// match, so each matching entry fires the callback and
									// s_FaxNumber ends up holding the last one.
									if ((childNode["MediumPro"].InnerText == "5") && (childNode["KennzeichenStandard"].InnerText == "1"))
									{
										bStandardFax = true;
										s_FaxNumber = childNode["NummerAdresse"].InnerText;   //Für Frm_EingabeNumber
										if (s_callbackFaxnumber != null)
										{
											s_callbackFaxnumber(s_FaxNumber, s_FaxAdressat);
										}
									}
								}
							}
							if (!bStandardFax)
							{
								// Shown when the response holds no "Kommunikationsinfos" node (the
								// addressee is then empty) or no standard fax entry.
								MessageBox.Show(Program.MainWindowHandle, string.Format(Resource.DVN487100, s_FaxAdressat), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
				}
			}

			//
			// Production-Code endet hier
			//
			#endregion
		}

		/// <summary>
		/// Depth-first search in document order: each child is checked by name, then searched
		/// before its next sibling. The first match is returned, or null if there is none, and the
		/// parent itself is never compared.
		/// </summary>
		static XmlNode RecursiveXMLsearch(XmlNode parent, string SearchName)
		{
			XmlNode result = null;

			foreach (System.Xml.XmlNode childNode in parent.ChildNodes)
			{
				if (childNode.Name == SearchName)
				{
					return childNode;
				}
				else
				{

					result = RecursiveXMLsearch(childNode, SearchName);
					if (result != null)
					{
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only stores the callback and opens the menu; the lookup and the callback happen later,
		/// when a menu item is clicked.
		/// </summary>
		public static void InstituteGetFaxNumber(Control control, Point point, Action<string, string> callbackFaxnumber)
		{
			s_callbackFaxnumber = callbackFaxnumber;
			InstituteBrowsing.GetMenuInstitute().Show(control, point);
		}
	}
}
