/*
 * Declares the identifiers of the fields the import handles and a record that describes one table
 * column that can be updated.
 */
namespace ralraRex.ExpandedRangeImport.Client.Forms
{
    /// <summary>
    /// Values are implicit and count up from 0 in declaration order, so inserting or reordering
    /// members renumbers every member after that point.
    /// </summary>
    public enum EnumParam
    {
        PRODUCER,
        COUNTRY,
        NAME,
        COMMERCIAL_NAME_RUS,
        LATIN_NAME,
        MNN_NAME_RUS,
        MNN_NAME_LAT,
        EAN,
        REG_DATE,
        REG_NUMBER,
        USE_DATE,
        SIGN_JVNLS,
        SIGN_PKKN,
        SIGN_RECIPT,
        PHARMA_GROUP_NAME,
        ATX_CODE,
        ATH_NAME,
        INDICATION,
        CONTRA_INDICATION,
        DESCRIPTION_DOSAGE_FORM,
        SIDE_EFFECT,
        DOSE,
        CONDITION_STORAGE,
        SPECIAL_CONDITION,
        COMPOSITION,
        INTERACTION,
        PHARMACOLOGIAN_ACTION,
        PHARMACOKINETICS,
        CHAR,
    }

    /// <summary>
    /// Описывает колонку таблицы, которая может быть обновлена.
    /// </summary>
    public struct TableColumnForUpdate
    {
        #region Fields

        /// <summary>
        /// Public fields with no checks; a default instance has all three set to null.
        /// </summary>
        public string TableName;
        public string ColumnName;
        public string Description;

        #endregion //Fields
    }
}
