/*
 * Lazily creates one controller whose constructor sets the robot requester number and starts a
 * timer that asks RobotManager for a diagnostic right away and then every DiagnosticTimeout
 * period. OrderNumber reads and writes a field on that instance, so its first use is what triggers
 * this setup.
 */
using ralraRex.StockRobot;
using System;
using System.Collections.Generic;
using System.Threading;
namespace ralraRex.InvoiceOut.RobotBl
{
    /// <summary>
    /// 出库单机器人控制器
    /// </summary>
    internal class InvoiceOutRobotController
    {
        #region 静态属性
        /// <summary>
        /// Keeps the timers referenced from a static list so the garbage collector does not reclaim
        /// them and stop the diagnostics.
        /// </summary>
        private static readonly List<Timer> _onlineRobotTimerList = new List<Timer>();
        private static InvoiceOutRobotController _instance;
        /// <summary>
        /// 下一个订单号码
        /// </summary>
        public static int OrderNumber
        {
            get
            {
                // The first read or write here builds the instance, which also starts diagnostics.
                return Instance._orderNumber;
            }
            set
            {
                Instance._orderNumber = value;
            }
        }
        #endregion

        /// <summary>
        /// Starts at 1 and changes only through OrderNumber.
        /// </summary>
        private int _orderNumber = 1;

        /// <summary>
        /// 对象实例
        /// </summary>
        private static InvoiceOutRobotController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InvoiceOutRobotController();
                }
                return _instance;
            }
        }
        private InvoiceOutRobotController()
        {
            //配置拣货机器人请求者编号
            RobotManager.Instance.RequesterNumber = 902;
            RobotDiagnosticsInit();
        }
        /// <summary>
        /// 机器人检测初始化
        /// </summary>
        private static void RobotDiagnosticsInit()
        {
            // A due time of 0 runs the first diagnostic at once.
            Timer diag = new Timer(OnDiagElapsed, null, 0, RobotManager.Instance.DiagnosticTimeout);
            _onlineRobotTimerList.Add(diag);
        }
        /// <summary>
        /// 机器人诊断委托
        /// </summary>
        /// <param name="state">状态</param>
        private static void OnDiagElapsed(object state)
        {
            RobotManager.Instance.BeginDiagnostic(EndDiagnostic);
        }
        /// <summary>
        /// 机器人检测结束（侦测结果）
        /// </summary>
        /// <param name="callback">回调对象</param>
        private static void EndDiagnostic(IAsyncResult callback)
        {
        }
    }
}
