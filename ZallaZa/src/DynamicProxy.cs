/*
 * Loads two assemblies by full name at runtime, reads a static Instance property of a proxy type
 * through reflection, and wraps that instance's RequestHandler and RequestHelper. Connect must
 * succeed before either property returns a wrapper; until then both stay null.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZallaZa
{
    class DynamicProxy
    {
        RequestHandlerWrapper requestHandler;
        RequestHelperWrapper requestHelper;

        internal RequestHandlerWrapper RequestHandler 
        {
            get 
            {
                return this.requestHandler;
            }
        }

        internal RequestHelperWrapper RequestHelper
        {
            get
            {
                return this.requestHelper;
            }
        }

        internal bool Connect()
        {
            Assembly IClientsAssembly = null;
            Assembly ProxyAssembly = null;

            try
            {
                IClientsAssembly = Assembly.Load("Datev.Sdd.Data.ClientInterfaces, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cbc631f1c682336b, processorArchitecture=x86");
                ProxyAssembly = Assembly.Load("Datev.Sdd.Data.ClientPlugIn.Base, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cbc631f1c682336b, processorArchitecture=x86");
            }
            catch (FileNotFoundException ex)
            {
                Console.WriteLine($"{ex.ToString()}");
            }


            // Both assemblies are required; if either failed to load, Connect returns false and
            // leaves the wrappers unset.
            if (IClientsAssembly != null && ProxyAssembly != null)
            {
                var ProxyType = ProxyAssembly.GetType("Datev.Sdd.Data.ClientPlugIn.Proxy");

                var RequestType = IClientsAssembly.GetType("Datev.Sdd.Data.ClientInterfaces.Request");
                // Holding the instance as dynamic resolves its members at runtime, without a
                // compile-time reference to these assemblies.
                dynamic proxyInstance = ProxyType.GetProperty("Instance").GetValue(null, BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty, null, null, null);

                // The handler wrapper also receives the Request type read from the interfaces
                // assembly.
                requestHandler = new RequestHandlerWrapper(proxyInstance.RequestHandler, RequestType);

                requestHelper = new RequestHelperWrapper(proxyInstance.RequestHelper);

                return true;
            }
            else
            {
                Console.WriteLine("SDD interface assemblies could not be loaded. Probably DATEV pro is not installed on the system.");
                return false;
            }
        }
    }
}
