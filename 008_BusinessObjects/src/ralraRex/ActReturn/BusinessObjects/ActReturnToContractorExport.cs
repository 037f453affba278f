/*
 * Carries export data for one supplier return act: date, document code, sum, contractor codes and
 * name, a target path, and an untyped Items list. There is no logic; the properties only store and
 * return their fields. ExportPath and CONTRACTOR_TO_NAME have no setters, so only code with access
 * to the protected fields can give them a value.
 */
using System;
using System.Collections;

using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ActReturn.BusinessObjects
{
	public class ActReturnToContractorExport : BusinessObject
	{
		protected long id_act_return_to_contractor;
		protected DateTime date;
		protected string mnemocode;
		protected decimal sum;
		protected long contractor_from_code;
		protected long contractor_to_code;
		protected string contractor_to_name;
		protected string folder_export_act_return_to_contractor;
		/// <summary>
		/// Untyped IList: callers cast its entries, and nothing here checks what it holds or
		/// whether it is null.
		/// </summary>
		protected IList items;

		#region Свойства

		public IList Items
		{
			get { return this.items; }
			set { this.items = value; }
		}
		
		public ActReturnToContractorExport()
		{
		}

		public DateTime DATE
		{
			get { return date; }
			set { date = value; }
		}

		public string MNEMOCODE
		{
			get { return mnemocode; }
			set { mnemocode = value; }
		}

		public decimal SUM
		{
			get { return sum; }
			set { sum = value; }
		}

		public long CONTRACTOR_FROM_CODE
		{
			get { return contractor_from_code; }
			set { contractor_from_code = value; }
		}

		public long CONTRACTOR_TO_CODE
		{
			get { return contractor_to_code; }
			set { contractor_to_code = value; }
		}

		/// <summary>
		/// Read-only view of folder_export_act_return_to_contractor, which nothing in this class
		/// assigns.
		/// </summary>
		public string ExportPath
		{
			get { return folder_export_act_return_to_contractor; }
		}

		public string CONTRACTOR_TO_NAME
		{
			get { return contractor_to_name; }
		}
		
		
		#endregion
	}
}
