namespace ZallaZa
{
    /// <summary>
    /// Creates requests through the RequestHelper of the loaded DATEV proxy.
    /// </summary>
    class RequestHelperWrapper
    {
        dynamic requestHelper;

        internal RequestHelperWrapper(object requestHelper)
        {
            this.requestHelper = requestHelper;
        }

        internal dynamic CreateRequest()
        {
            return this.requestHelper.CreateRequest();
        }
    }
}
