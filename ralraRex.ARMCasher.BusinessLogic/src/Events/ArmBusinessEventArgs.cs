using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Деловое событие рабочего места кассира: его журналируют (USER_LOG) и передают во внешние
    /// системы наблюдения. DbName — код операции в журнале, Description — её описание.
    /// </summary>
    public abstract class ArmBusinessEventArgs : EventArgs
    {
        protected ArmBusinessEventArgs()
        {
            EventTime = DateTime.Now;
        }

        /// <summary>Время события.</summary>
        public DateTime EventTime { get; private set; }

        /// <summary>Код операции в журнале: имя события без окончания Event (EventArgs).</summary>
        public virtual string DbName
        {
            get
            {
                string name = GetType().Name;
                if (name.EndsWith("EventArgs", StringComparison.Ordinal))
                    return name.Substring(0, name.Length - "EventArgs".Length);
                if (name.EndsWith("Event", StringComparison.Ordinal))
                    return name.Substring(0, name.Length - "Event".Length);
                return name;
            }
        }

        /// <summary>Описание операции для журнала.</summary>
        public abstract string Description { get; }
    }
}
