using System;
using System.Collections.Generic;
using System.Threading;
using ralraRex.StockRobot;

namespace ralraRex.ActDeduction.Client.NEW.RobotBl
{
    /// <summary>
    /// Контроллер робота для акта списания: номер запросчика у менеджера роботов, номер заказа и диагностика.
    /// </summary>
    internal class ActDeductionRobotController
    {
        /// <summary>
        /// Номер запросчика (как у возврата поставщику и расходной накладной).
        /// </summary>
        private const int ActDeduction_REQ_NO_C = 902;

        /// <summary>
        /// Таймеры держатся в списке, чтобы сборщик мусора их не остановил.
        /// </summary>
        private static readonly List<Timer> _onlineRobotTimerList = new List<Timer>();

        private static ActDeductionRobotController _instance;

        private int _orderNumber = 1;

        /// <summary>
        /// Номер следующего заказа; первое обращение задаёт номер запросчика и запускает диагностику.
        /// </summary>
        public static int OrderNumber
        {
            get { return Instance._orderNumber; }
            set { Instance._orderNumber = value; }
        }

        private static ActDeductionRobotController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ActDeductionRobotController();
                }
                return _instance;
            }
        }

        private ActDeductionRobotController()
        {
            RobotManager.Instance.RequesterNumber = ActDeduction_REQ_NO_C;
            RobotDiagnosticsInit();
        }

        private static void RobotDiagnosticsInit()
        {
            Timer onlineRobotTimer = new Timer(OnDiagElapsed, null, 0, RobotManager.Instance.DiagnosticTimeout);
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
