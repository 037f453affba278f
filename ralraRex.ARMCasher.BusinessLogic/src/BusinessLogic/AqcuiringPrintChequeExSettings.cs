namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Печать чека при оплате картой: HideAskBeforePrintChequeForm — не спрашивать подтверждение
    /// печати.
    /// </summary>
    public class AqcuiringPrintChequeExSettings
    {
        public bool HideAskBeforePrintChequeForm { get; set; }
    }
}
