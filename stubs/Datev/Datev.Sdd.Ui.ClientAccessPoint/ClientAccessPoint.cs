// Stand-in for DATEV's Datev.Sdd.Ui.ClientAccessPoint (DATEV can't be had here). The hosted browsing window
// is not rebuilt: ShowHostedBrowsing selects the institutions of the asked type from DatevDaten.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Datev.Sdd.Ui.ClientAccessPoint
{
    public class BrowsingInfoExCustomParameter
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class BrowsingInfoEx
    {
        public string BrowsingType { get; set; }
        public string SelectionType { get; set; }
        public List<BrowsingInfoExCustomParameter> CustomParameters { get; } = new List<BrowsingInfoExCustomParameter>();
        public bool ShowDetails { get; set; }
        public List<string> Ids { get; set; }
    }

    public interface IWindowPresentationService
    {
        bool ShowHostedBrowsing(BrowsingInfoEx info);
    }

    public class ServiceProvider : IServiceProvider
    {
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IWindowPresentationService))
                return new WindowPresentationService();
            return null;
        }
    }

    class WindowPresentationService : IWindowPresentationService
    {
        public bool ShowHostedBrowsing(BrowsingInfoEx info)
        {
            XElement daten = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(ServiceProvider).Assembly.Location), "DatevDaten.xml")).Root;
            List<string> ids = daten.Element("Institutionen").Elements(info.SelectionType).Select(i => (string)i.Attribute("ID")).ToList();
            if (ids.Count == 0)
                return false;
            info.Ids = ids;
            return true;
        }
    }
}
