/*
 * Loads document data from a REST endpoint. Execute runs on Kz.Async: it clears the cached state
 * and asks the factory for a request. It posts the request through Load, gives the raw JSON reply
 * to the factory, then saves the document back to the state cache. Load serializes the filter,
 * gets an auth token, waits through IntervalWaiting and posts with a token Authorization header.
 * IntervalWaiting is virtual so subclasses can pace requests differently. When the cache clear or
 * the factory yields null, Execute returns null without contacting the server.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using ralraRex.Kiz.AppConfig;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.MarkingIntervals;
    using ralraRex.Kiz.Extensions.Traces;
    using ralraRex.Kiz.Processes.BaseProcesses;

    public class GTINLoadService : GTINService
    {
        #region Execute

        /// <summary>
        /// Faults inside this method are reported with the attached message text.
        /// </summary>
        [GTINFriendlyFault("Не удалось получить КИЗ")]
        public override async Task<KizDocument> Execute(KizDocument doc, IGTINFactory gtinFactory)
        {
            var resultDocument = await GTINAsync.Run(
                Kz.Async,
                () =>
                    {
                        // doc is reassigned to whatever the cache returns. A null return ends the
                        // load with a null result.
                        doc = Kz.Cache.State.Clear(doc);
                        if (doc == null)
                        {
                            return null;
                        }

                        // A null request means the factory has nothing to ask for, so no HTTP call
                        // is made.
                        object filter = gtinFactory.CreateRequest(doc);
                        if (filter == null)
                        {
                            return null;
                        }

                        // Blocks this background delegate until the HTTP reply string is
                        // available.
                        string result = GTINAsync.Wait(Kz.Async, () => this.Load(filter, gtinFactory));
                        // The factory's return value is discarded. Only changes GetResult makes to
                        // doc itself reach the cache and the caller.
                        gtinFactory.GetResult(result, doc);
                        // Saving happens only after a successful GetResult. If it throws, the
                        // cleared cache state is not rewritten.
                        Kz.Cache.State.Save(doc);
                        return doc;
                    });

            return resultDocument;
        }

        #endregion

        #region Support

        /// <summary>
        /// Overload driven by the factory: the endpoint is Kz&lt;GTINKzHost&gt;.As plus
        /// gtinFactory.Url, and the whole exchange runs inside GTINAsync.Run.
        /// </summary>
        [GTINFriendlyFault("Ошибка при загрузке КИЗ \"{0}\"")]
        public async Task<string> Load(object filter, IGTINFactory gtinFactory)
        {
            string jsonFilter = GTINUtils.Write(Kz.Json, filter);
            var result = await GTINAsync.Run(
                Kz.Async,
                () =>
                    {
                        // The token is fetched before the interval wait, so the wait separates the
                        // token call from the POST.
                        var authToken = GTINAsync.Wait(Kz.Async, () => GetAuthToken());
                        this.IntervalWaiting();
                        var jsonResult = GTINAsync.Wait(
                            Kz.Async,
                            () =>
                                {
                                    // Body is the JSON filter, sent with gzip/deflate accepted and
                                    // a JSON content type.
                                    return Kz.AsyncRest.Url(Kz<GTINKzHost>.As + gtinFactory.Url)
                                        .Header(System.Net.HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                                        .Header(System.Net.HttpRequestHeader.ContentType, "application/json")
                                        .Header(System.Net.HttpRequestHeader.ContentLength, "0")
                                        .Header(System.Net.HttpRequestHeader.Authorization, $"token {authToken}")
                                        .Content(jsonFilter)
                                        .POST();
                                });
                        Trace.WriteLine(jsonResult);
                        return jsonResult;
                    },
                jsonFilter);
            return result;
        }

        /// <summary>
        /// Overload taking an explicit url. Token retrieval and waiting block the caller, and only
        /// the POST is awaited, without GTINAsync.Run.
        /// </summary>
        [GTINFriendlyFault("Ошибка при загрузке КИЗ \"{0}\"")]
        public async Task<string> Load(object filter, string url)
        {
            string jsonFilter = GTINUtils.Write(Kz.Json, filter);
            var authToken = GTINAsync.Wait(Kz.Async, () => GetAuthToken());
            this.IntervalWaiting();
            var jsonResult = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + url)
                .Header(System.Net.HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(System.Net.HttpRequestHeader.ContentType, "application/json")
                .Header(System.Net.HttpRequestHeader.ContentLength, "0")
                .Header(System.Net.HttpRequestHeader.Authorization, $"token {authToken}")
                .Content(jsonFilter)
                .POST();
            Trace.WriteLine(jsonResult);
            return jsonResult;
        }

        /// <summary>
        /// Called before every POST in both overloads.
        /// </summary>
        protected virtual void IntervalWaiting()
        {
            Intervals.KizLoad();
        }

        #endregion
    }
}
