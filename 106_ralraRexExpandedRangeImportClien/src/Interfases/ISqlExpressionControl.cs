namespace ralraRex.ExpandedRangeImport.Client.Interfases
{
    public interface ISqlExpressionControl
    {
        #region Methods

        /// <summary>
        /// Метод, возвращающий выражения в SQL синтаксисе, в соответствии с настройками контрола
        /// </summary>
        /// <returns>Выражение в SQL синтаксисе</returns>

        string GetSqlExpression();
        /// <summary>
        /// Returns the control to its initial settings.
        /// </summary>
        void Reset();

        #endregion //Methods
    }
}
