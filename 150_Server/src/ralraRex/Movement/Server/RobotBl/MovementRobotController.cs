/*
 * Lazily creates one shared controller that holds a settable order number. On creation it
 * registers as the movement-management requester with RobotManager and starts a repeating
 * diagnostic timer. The first read or write of OrderNumber triggers this setup.
 */
using System;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;
using System.Collections.Generic;

namespace ralraRex.Movement.Server.RobotBl
{
    public class MovementRobotController
    {
        private static MovementRobotController _instance;
        public static Int32 OrderNumber
        {
            get { return Instance._orderNumber; }
            set { Instance._orderNumber = value; }
        }
        private static MovementRobotController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MovementRobotController();                   
                }
                return _instance;
            }
        }
        /// <summary>
        /// Starts at 1 until a caller assigns OrderNumber.
        /// </summary>
        private int _orderNumber = 1;

        private MovementRobotController()
        {
            RobotManager.Instance.RequesterNumber = (int) RobotDevice.MovementManagement;
            RobotDiagnosticsInit();
        }

        #region RobotDiagnostic

        /// <summary>
        /// Holding the timer in a static list keeps it referenced, so it is not garbage-collected
        /// and keeps firing.
        /// </summary>
        private static readonly List<System.Threading.Timer> _onlineRobotTimerList = new List<System.Threading.Timer>();

        private static void RobotDiagnosticsInit()
        {
            // A due time of 0 starts the first diagnostic at once, then repeats every
            // DiagnosticTimeout period.
            var timer = new System.Threading.Timer(OnDiagElapsed,
                null,
                0,
                RobotManager.Instance.DiagnosticTimeout);
            _onlineRobotTimerList.Add(timer);
        }

        private static void OnDiagElapsed(object state)
        {
            // Runs on a thread-pool thread for each timer tick.
            RobotManager.Instance.BeginDiagnostic(EndDiagnostic);
        }

        private static void EndDiagnostic(IAsyncResult callback)
        {
        }

        #endregion
    }
}
