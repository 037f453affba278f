/*
 * Business object for a metro entry with four fields, each mapped to a column of the same name for
 * data loading and to an XML element for serialization. The IBusinessObject members expose the
 * global Guid as the row key, a fixed RowId of 0 and the trimmed name as display text.
 */
using System;
using System.Xml.Serialization;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects
{
    public class InternetOrderMetro : IBusinessObject
    {
		private Guid id_internet_order_metro_global;
		private string name;
		private DateTime dateModified;
		/// <summary>
		/// DateTime.MinValue here is what the client actions and row style treat as a live,
		/// undeleted record.
		/// </summary>
		private DateTime dateDeleted;

		[DataProperty("ID_INTERNET_ORDER_METRO_GLOBAL")]
		[XmlProperty("ID_INTERNET_ORDER_METRO_GLOBAL")]
		public Guid ID_INTERNET_ORDER_METRO_GLOBAL
		{
			get { return id_internet_order_metro_global; }
			set { id_internet_order_metro_global = value; }
		}
		[XmlProperty("NAME")]
		[DataProperty("NAME")]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}
		[DataProperty("DATE_MODIFIED")]
		[XmlProperty("DATE_MODIFIED")]
		public DateTime DATE_MODIFIED
		{
			get { return dateModified; }
			set { dateModified = value; }
		}
		[DataProperty("DATE_DELETED")]
		[XmlProperty("DATE_DELETED")]
		public DateTime DATE_DELETED
		{
			get { return dateDeleted; }
			set { dateDeleted = value; }
		}

		#region IBusinessObject Members

		public Guid RowGuid
		{
			get { return ID_INTERNET_ORDER_METRO_GLOBAL; }
		}

		public long RowId
		{
			// Always 0; the Guid in RowGuid is the only key this object supplies.
			get { return 0; }
		}

		public string RowText
		{
			// string.Format turns a null NAME into an empty string before Trim, so RowText is
			// never null.
			get { return string.Format("{0}",NAME).Trim(); }
		}

		#endregion
	
	}
}
