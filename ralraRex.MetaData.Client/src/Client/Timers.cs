using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Периодические задания клиента (ITimer): запускаются раз в минуту в потоке окна и по
    /// требованию (Invoke).
    /// </summary>
    public class Timers
    {
        /// <summary>Проверка новых заявок на переоценку (меню "Заявки на переоценку").</summary>
        public const string RevaluationRequestNew = "ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.CheckForNewRevaluationRequestTimer, ralraRex.ActRevaluation2.Client";

        /// <summary>Проверка партий для переоценки по оптовой цене (меню "Переоценка").</summary>
        public const string RevaluationOptPrice = "ralraRex.ActRevaluation2.Client.CheckForNewOptPriceLotsRevaluationTimer, ralraRex.ActRevaluation2.Client";

        private const int Interval = 60 * 1000;

        private static readonly Timers instance = new Timers();
        private readonly Dictionary<string, ITimer> timers = new Dictionary<string, ITimer>(StringComparer.OrdinalIgnoreCase);
        private Timer timer;

        private Timers()
        {
        }

        public static Timers Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Задание по имени "Тип, Сборка"; сборки нет или тип не задание - null (в журнал).
        /// </summary>
        public static ITimer Create(string code)
        {
            try
            {
                int comma = code.IndexOf(',');
                object instance = comma < 0
                    ? Utils.CreateInstance(code)
                    : Utils.CreateInstance(code.Substring(comma + 1).Trim(), code.Substring(0, comma).Trim());
                return instance as ITimer;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(string.Format("Задание {0} не создано", code), ex);
                return null;
            }
        }

        /// <summary>Ставит задание в расписание (задание с тем же кодом заменяется).</summary>
        public void Set(ITimer item)
        {
            if (item == null)
                return;
            lock (timers)
                timers[TypeName(item.Code)] = item;
            if (timer == null)
            {
                timer = new Timer();
                timer.Interval = Interval;
                timer.Tick += (s, e) => RunAll();
                timer.Start();
            }
        }

        /// <summary>Выполняет задание с кодом code сейчас, если оно в расписании.</summary>
        public void Invoke(string code)
        {
            ITimer item;
            lock (timers)
                timers.TryGetValue(TypeName(code), out item);
            if (item != null)
                Run(item);
        }

        /// <summary>Имя типа из кода "Тип, Сборка".</summary>
        private static string TypeName(string code)
        {
            int comma = (code ?? string.Empty).IndexOf(',');
            return comma < 0 ? code ?? string.Empty : code.Substring(0, comma).Trim();
        }

        private void RunAll()
        {
            List<ITimer> items;
            lock (timers)
                items = new List<ITimer>(timers.Values);
            foreach (ITimer item in items)
                Run(item);
        }

        private static void Run(ITimer item)
        {
            try
            {
                item.Run();
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex);
            }
        }
    }
}
