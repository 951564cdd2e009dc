// Stand-in for DATEV's Datev.Sdd.Data.ClientPlugIn.Base (DATEV can't be had here): the proxy singleton
// that ZallaZa's DynamicProxy reaches by reflection.
using Datev.Sdd.Data.ClientInterfaces;

namespace Datev.Sdd.Data.ClientPlugIn
{
    public class Proxy
    {
        public static Proxy Instance { get; } = new Proxy();

        public RequestHandler RequestHandler { get; } = new RequestHandler();
        public RequestHelper RequestHelper { get; } = new RequestHelper();
    }

    public class RequestHelper
    {
        public Request CreateRequest()
        {
            return new Request();
        }
    }
}
