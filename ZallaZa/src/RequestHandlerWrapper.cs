using System;
using System.Reflection;

namespace ZallaZa
{
    /// <summary>
    /// Hands requests on to the RequestHandler of the loaded DATEV proxy.
    /// </summary>
    class RequestHandlerWrapper
    {
        object requestHandler;
        MethodInfo executeMethod;

        internal RequestHandlerWrapper(object requestHandler, Type requestType)
        {
            this.requestHandler = requestHandler;
            this.executeMethod = requestHandler.GetType().GetMethod("Execute", new Type[] { requestType });
        }

        internal dynamic Execute(object request)
        {
            return this.executeMethod.Invoke(this.requestHandler, new object[] { request });
        }
    }
}
