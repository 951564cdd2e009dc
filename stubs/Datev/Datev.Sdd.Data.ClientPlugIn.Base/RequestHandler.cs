// Stand-in for DATEV's Datev.Sdd.Data.ClientPlugIn.Base (DATEV can't be had here): answers the master data
// and institution requests from DatevDaten.xml beside the assembly.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Datev.Sdd.Data.ClientInterfaces;

namespace Datev.Sdd.Data.ClientPlugIn
{
    public class RequestHandler
    {
        public Response Execute(Request request)
        {
            Response response = new Response();
            try
            {
                XElement daten = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(RequestHandler).Assembly.Location), "DatevDaten.xml")).Root;
                string elementName = request.Parameters["ElementName"];
                string filter = request.Parameters["FilterExpression"];
                XElement answer;
                if (elementName == "Kontakt")
                {
                    // ShowColumns: @ID, @Status and the fields, ordered by Bezeichnung
                    answer = new XElement("Kontakte", daten.Element("Kontakte").Elements("Kontakt")
                        .OrderBy(k => (string)k.Element("Bezeichnung"))
                        .Select(k => new XElement("Kontakt", k.Attribute("ID"), k.Attribute("Status"),
                            k.Element("Bezeichnung"), k.Element("Kurzname"), k.Element("Aliasname"), k.Element("Typ"))));
                }
                else if (elementName == "SchnellInformation")
                {
                    // Equals on @ID: the Literal's value
                    string id = (string)XElement.Parse(filter).Descendants("Literal").Single().Attribute("value");
                    answer = new XElement("SchnellInformationen", daten.Element("Kontakte").Elements("Kontakt")
                        .Where(k => string.Equals((string)k.Attribute("ID"), id, StringComparison.OrdinalIgnoreCase))
                        .Select(k => new XElement("SchnellInformation", k.Attribute("ID"), k.Element("Typ"), k.Element("Bezeichnung"),
                            k.Element("Kommunikationsverbindungen"), k.Element("Beziehungen"))));
                }
                else
                {
                    // an institution of the type ElementName, filter <filter>ID</filter>
                    string id = XElement.Parse(filter).Value;
                    answer = new XElement("Institutionen", daten.Element("Institutionen").Elements(elementName)
                        .Where(i => (string)i.Attribute("ID") == id));
                }
                if (answer.HasElements)
                    response.Data = answer.ToString();
            }
            catch (Exception)
            {
                response.Messages.Add(new Message { MessageType = "Exception" });
            }
            return response;
        }
    }
}
