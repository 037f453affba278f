namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Оператор электронного документооборота (EDM_OPERATOR_TYPE контрагента, как его пишет карточка контрагента: 0 - не задан)
    /// </summary>
    public enum Operator
    {
        None = 0,
        Diadoc = 1,
        Sbis = 2,
    }
}
