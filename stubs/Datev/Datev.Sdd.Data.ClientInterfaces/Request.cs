// Stand-in for DATEV's Datev.Sdd.Data.ClientInterfaces (DATEV can't be had here): a data request.
using System.Collections.Generic;

namespace Datev.Sdd.Data.ClientInterfaces
{
    public class Request
    {
        public string InterfaceName { get; set; }
        public string Method { get; set; }
        public string ContractIdentifier { get; set; }
        public string DataEnvironmentIdentifier { get; set; }
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        public void SetParameter(string name, string value)
        {
            Parameters[name] = value;
        }
    }
}
