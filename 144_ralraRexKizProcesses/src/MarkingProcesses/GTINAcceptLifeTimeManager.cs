/*
 * Lifetime manager for an accept task that sets the period before the next run and decides when to
 * stop, using the notification factory's flags. While the factory reports nothing loaded, the
 * period stays at the short value. Once loaded, it switches to the long value and counts the run.
 * It terminates when the factory reports completion or when the loaded-run count reaches
 * MaxRetryCounter.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using ralraRex.Kiz.Extensions.Markings;

    public class GTINAcceptLifeTimeManager : GTINLifeTimeManager
    {
        #region Constants

        /// <summary>
        /// Because this is 1, the first run in which IsLoaded is true terminates the manager.
        /// </summary>
        private const int MaxRetryCounter = 1;

        #endregion

        #region Fields

        private readonly IGTINNotificationFactory _notificationFactory;
        
        private long _periodMilliseconds;

        /// <summary>
        /// Counts only runs in which IsLoaded was true. It is never reset, including when IsLoaded
        /// later turns false.
        /// </summary>
        private int _retryCounter;

        #endregion

        #region Constructors and Destructors

        public GTINAcceptLifeTimeManager(IGTINNotificationFactory notificationFactory)
        {
            _notificationFactory = notificationFactory;
            _periodMilliseconds = 1111;
        }

        #endregion

        #region Public Properties

        public override long PeriodMilliseconds
        {
            get
            {
                return _periodMilliseconds;
            }
        }

        #endregion

        #region Public Methods

        public override void AfterExecute(KizDocument kizDocument, bool isSuccess)
        {
            base.AfterExecute(kizDocument, isSuccess);

            // This check does not return, so the IsLoaded branch below still adjusts the period
            // and counter after termination is set.
            if (_notificationFactory.IsCompleted)
            {
                IsTerminated = true;
            }
            
            if (_notificationFactory.IsLoaded)
            {
                _periodMilliseconds = 7777;
                _retryCounter++;
                if (_retryCounter >= MaxRetryCounter)
                {
                    IsTerminated = true;
                }
            }
            else
            {
                _periodMilliseconds = 1111;
            }
        }

        #endregion
    }
}
