using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Чек готовится к печати; IsAcquiring — оплата через платёжный терминал.
    /// </summary>
    public class ChequePrintingEventArgs : ChequeBEvent
    {
        public ChequePrintingEventArgs(CHEQUE cheque, bool isAcquiring)
            : base(cheque)
        {
            IsAcquiring = isAcquiring;
        }

        public bool IsAcquiring { get; private set; }

        /// <summary>Обработчик события отменяет печать чека (с сообщением CancelMessage).</summary>
        public bool Cancel { get; set; }

        public string CancelMessage { get; set; }

        public override string Description
        {
            get { return IsAcquiring ? "Подготовка к печати чека с оплатой картой" : "Подготовка к печати чека"; }
        }
    }
}
