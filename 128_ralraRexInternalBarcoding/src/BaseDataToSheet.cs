/*
 * Holds a three-column DataTable (field name, marker, field type) that derived classes fill in
 * their constructors; the DataToSheet property hands it out or replaces it, and a replacing table
 * brings whatever columns it has.
 */
using System.Data;

namespace ralraRex.InternalBarcoding
{
    public class BaseDataToSheet
	{
		#region Fields

		protected DataTable dataToSheet = new DataTable();

        #endregion
        #region Constructor
        protected BaseDataToSheet()
		{
            dataToSheet.Columns.Add("FIELD_IN_OBJECT", typeof(string));
			dataToSheet.Columns.Add("MARKER", typeof(string));
			dataToSheet.Columns.Add("TYPE", typeof(ReportExcel.TypeOfField));
		}
        #endregion

        #region Public Methods

        public DataTable DataToSheet
        {
            get { return dataToSheet; }
            set { dataToSheet = value; }
        }

		#endregion
	}
}
