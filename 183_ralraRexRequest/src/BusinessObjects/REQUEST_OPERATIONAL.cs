/*
 * Header of an operational request, tied to a contract and contractor by global ids, with
 * IBusinessObject answered from ID_REQUEST_OPERATIONAL_GLOBAL. ToXml writes only that id and the
 * comment, with no checks for empty values.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ralraRex.Request.BusinessObjects
{
	public class REQUEST_OPERATIONAL : IBusinessObject
	{
		public Guid ID_CONTRACTS_GLOBAL { get; set; }

		public Guid ID_REQUEST_OPERATIONAL_GLOBAL { get; set; }

		public Guid ID_CONTRACTOR_GLOBAL { get; set; }

		public String NUMBER { get; set; }

		public String STATE { get; set; }

		/// <summary>
		/// Nullable, so an absent date is null rather than DateTime.MinValue.
		/// </summary>
		public DateTime? DATE_DELETED { get; set; }

		public DateTime? DATE_CREATED { get; set; }

		public string CONTRACTS_NAME { get; set; }

		public string PROGRAM_NAME { get; set; }

		public string CONTRACTOR_NAME { get; set; }

		public string COMMENT { get; set; }

		public ValidationHandler ValidateItem;

		#region IBusinessObject Members

		public Guid RowGuid
		{
			get { return ID_REQUEST_OPERATIONAL_GLOBAL; }
		}

		/// <summary>
		/// RowId is fixed at 0 and RowText is empty, so RowGuid is the only identity.
		/// </summary>
		public long RowId
		{
			get { return 0; }
		}

		public string RowText
		{
			get { return String.Empty; }
		}

		#endregion

		private void OnValidateItem(Object sender, ValidationArgs e)
		{
			if (ValidateItem != null)
				ValidateItem(this, e);
		}

		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_REQUEST_OPERATIONAL_GLOBAL", this.ID_REQUEST_OPERATIONAL_GLOBAL);			
			Utils.AddNode(root, "COMMENT", this.COMMENT);
		}
	}
}
