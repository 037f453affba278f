namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Льготный рецепт чека: серия и номер, сумма к возмещению.
    /// </summary>
    public class KkmLgotaInfo
    {
        public KkmLgotaInfo(string seriaNumber, decimal credit)
        {
            SeriaNumber = seriaNumber;
            Credit = credit;
        }

        public string SeriaNumber { get; private set; }

        public decimal Credit { get; private set; }
    }
}
