namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Processes.BaseProcesses;

    /// <summary>
    /// Запросы службы Kz.AsyncRest.
    /// </summary>
    public static class RESTRequestAsyncExtensions
    {
        /// <summary>Запрос по адресу <paramref name="url"/>.</summary>
        public static RESTRequestAsync Url(this Kz.IAsyncRestExpander rest, string url)
        {
            return new RESTRequestAsync(url);
        }
    }
}
