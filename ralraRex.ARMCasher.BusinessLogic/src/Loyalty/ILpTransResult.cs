namespace ralraRex.Loyalty
{
    /// <summary>
    /// Итог операции программы лояльности по чеку (возврат списания, отмена начисления): текст
    /// слипа, который касса печатает после проведения чека.
    /// </summary>
    public interface ILpTransResult
    {
        /// <summary>Слип операции: заголовок, строки итога, подвал.</summary>
        string ToSlipCheque(string header, string footer);
    }
}
