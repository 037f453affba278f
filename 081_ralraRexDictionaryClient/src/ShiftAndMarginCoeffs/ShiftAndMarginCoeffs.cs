/*
 * Holds one row of shift and margin coefficients: an identifier, three text columns, day and night
 * shift values, and six margin values kept in one array. Attributes map each property to a data
 * column, and map Id and the numeric values to XML elements. Validation goes to an ItemValidator
 * built in the constructor, which serves both the IDataErrorInfo members and the Validator
 * property.
 */
#region

using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

#endregion

namespace ralraRex.Dictionary.Client.ShiftAndMarginCoeffs
{
    /// <summary>
    /// Коэфициенты и коэфициенты маржинальности
    /// </summary>
    public class ShiftAndMarginCoeffs : ITableEditorItem, IDataErrorInfo, IValidatableItem
    {

         /// <summary>
         /// Gives each margin column its array slot: M1 is 0 and M6 is 5, so the enum order must
         /// match the size of _m.
         /// </summary>
         public enum MarginIndex
        {
            M1,M2,M3,M4,M5,M6
        }

        private System.Guid _id;
        [DataProperty("ID")]
        [XmlProperty("ID")]
        public System.Guid Id
        {
          get { return _id; }
          set { _id = value; }
        }

        private string _contractorName;
        /// <summary>
        /// Like FULL_NAME and ADDRESS, this column has a DataProperty but no XmlProperty, unlike Id
        /// and the numeric columns.
        /// </summary>
        [DataProperty("NAME")]
        public string NAME
        {
            get { return _contractorName; }
            set { _contractorName = value; }
        }

        private string _contractorFullName;
        [DataProperty("FULL_NAME")]
        public string FULL_NAME
        {
            get { return _contractorFullName; }
            set { _contractorFullName = value; }
        }

        private string _contractorAddress;
        [DataProperty("ADDRESS")]
        public string ADDRESS
        {
            get { return _contractorAddress; }
            set { _contractorAddress = value; }
        }

        private decimal _dayShift;
        [XmlProperty("NIGHT_SHIFT")]
        [DataProperty("NIGHT_SHIFT")]
        public decimal NIGHT_SHIFT
        {
            get { return _nightShift; }
            set { _nightShift = value; }
        }

        private decimal _nightShift;
        [XmlProperty("DAY_SHIFT")]
        [DataProperty("DAY_SHIFT")]
        public decimal DAY_SHIFT
        {
            get { return _dayShift; }
            set { _dayShift = value; }
        }

        /// <summary>
        /// Backing store for M1 to M6. Each property casts its MarginIndex member to an int, so M3
        /// reads and writes _m[2]. Each instance gets six slots, so a new enum member without a
        /// larger array would throw on access.
        /// </summary>
        private decimal[] _m = new decimal[6];

        [XmlProperty("M1")]
        [DataProperty("M1")]
        public decimal M1
        {
            get { return _m[(int)MarginIndex.M1]; }
            set { _m[(int)MarginIndex.M1] = value; }
        }
        [XmlProperty("M2")]
        [DataProperty("M2")]
        public decimal M2
        {
            get { return _m[(int)MarginIndex.M2]; }
            set { _m[(int)MarginIndex.M2] = value; }
        }
        [XmlProperty("M3")]
        [DataProperty("M3")]
        public decimal M3
        {
            get { return _m[(int)MarginIndex.M3]; }
            set { _m[(int)MarginIndex.M3] = value; }
        }
        [XmlProperty("M4")]
        [DataProperty("M4")]
        public decimal M4
        {
            get { return _m[(int)MarginIndex.M4]; }
            set { _m[(int)MarginIndex.M4] = value; }
        }
        [XmlProperty("M5")]
        [DataProperty("M5")]
        public decimal M5
        {
            get { return _m[(int)MarginIndex.M5]; }
            set { _m[(int)MarginIndex.M5] = value; }
        }
        [XmlProperty("M6")]
        [DataProperty("M6")]
        public decimal M6
        {
            get { return _m[(int)MarginIndex.M6]; }
            set { _m[(int)MarginIndex.M6] = value; }
        }    

        #region Validation support
        /// <summary>
        /// IDataErrorInfo message for one column, taken from the validator for the column name the
        /// grid asks about.
        /// </summary>
        public string this[string columnName]
        {
            get { return _validator[columnName]; }
        }
        public string Error
        {
            get { return _validator.Error; }
        }

        private ValidationHandler _validationHandler;

        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        /// <summary>
        /// Text used to name this row in validation output: the NAME value, which may be null.
        /// </summary>
        public string ItemText
        {
            get { return NAME; }
        }

        private readonly ItemValidator _validator;

        /// <summary>
        /// The validator is created here and is readonly, so every instance has one before any
        /// indexer or Error call.
        /// </summary>
        public ShiftAndMarginCoeffs()
        {
            _validator = new ItemValidator(this);
        }
        public ItemValidator Validator
        {
            get { return _validator; }
        }
        #endregion
    }
}
