/*
 * Keeps one shared controller that, on its first use through OrderNumber, registers requester
 * number 902 with the RobotManager and starts a repeating diagnostic timer. Each timer tick asks
 * the RobotManager to begin a diagnostic, with EndDiagnostic as the completion callback.
 */
using ralraRex.Common.Exceptions;
using ralraRex.StockRobot;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ralraRex.ActReturn.Server.RobotBl
{
    /// <summary>
    /// 机器人控制器。
    /// </summary>
    internal class ActReturnRobotController
    {
        /// <summary>
        /// 请求者编号。
        /// </summary>
        private const int ActReturn_REQ_NO_C = 902;

        /// <summary>
        /// 机器人控制器单实例变量。
        /// </summary>
        private static ActReturnRobotController _instance;

        /// <summary>
        /// Both accessors go through Instance, so the first read or write builds the controller and
        /// starts diagnostics.
        /// </summary>
        public static int OrderNumber
        {
            get
            {
                return Instance._orderNumber;
            }
            set
            {
                Instance._orderNumber = value;
            }
        }

        /// <summary>
        /// 机器人控制器单实例。
        /// </summary>
        private static ActReturnRobotController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ActReturnRobotController();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Stays 1 until a caller sets OrderNumber.
        /// </summary>
        private int _orderNumber = 1;

        /// <summary>
        /// 初始化 <c>ActReturnRobotController</c> 的新实例。
        /// </summary>
        private ActReturnRobotController()
        {
            // Set before the timer is created, so the number is in place when the first tick runs,
            // which the due time of 0 schedules at once.
            RobotManager.Instance.RequesterNumber = ActReturn_REQ_NO_C;
            RobotDiagnosticsInit();
        }

        private static readonly List<Timer> _onlineRobotTimerList = new List<Timer>();

        /// <summary>
        /// 初始化机器人诊断定时器并启动。
        /// </summary>
        private static void RobotDiagnosticsInit()
        {
            // The period is read from DiagnosticTimeout once, here, so later changes to it do not
            // alter this timer.
            Timer onlineRobotTimer = new Timer(new TimerCallback(OnDiagElapsed), null, 0, RobotManager.Instance.DiagnosticTimeout);
            // Keeping the timer in a static list holds a reference to it, so it is not
            // garbage-collected and stopped.
            _onlineRobotTimerList.Add(onlineRobotTimer);
        }

        private static void OnDiagElapsed(object state)
        {
            RobotManager.Instance.BeginDiagnostic(EndDiagnostic);
        }

        private static void EndDiagnostic(IAsyncResult callback)
        {

        }

    }
}
