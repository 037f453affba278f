/*
 * Contract for a factory that configures one GTIN step. It defines the outer state to act on and
 * the state to move to, the endpoint path, and request and response mapping for REST and EfApi
 * calls. It also supplies the lifetime manager, fault and service that tasks use.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Traces;
    using ralraRex.Kiz.Processes.EfApiProcess;

    public interface IGTINFactory
    {
        #region Public Properties

        /// <summary>
        /// GTINDummyService selects items whose StateOuter equals this and sets them to
        /// TargetState.
        /// </summary>
        EKizStateOuter CurrentState { get; }

        EKizStateOuter TargetState { get; }

        /// <summary>
        /// GTINLoadService appends this to Kz&lt;GTINKzHost&gt;.As to form the POST address.
        /// </summary>
        string Url { get; }

        #endregion

        #region Public Methods and Operators

        object CreateRequest(KizDocument kizDocument);

        /// <summary>
        /// GTINLoadService passes the raw JSON reply string here and ignores the returned document.
        /// </summary>
        KizDocument GetResult(object resultDocument, KizDocument kizDocument);

        GTINEfApiInfo CreateEfRequest(KizDocument kizDocument);

        void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo);

        GTINLifeTimeManager GetLifeTimeManager();

        GTINFault CreateFault();

        IGTINService GetService();

        #endregion
    }
}
