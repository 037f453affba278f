using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ReplicationLib.OwnerTransRules
{
	/// <summary>
	/// A replication node (a row of REPLICATION_CONFIG: the list's row or REPL_CONFIG_SELF's)
	/// as the owner transfer rules see it: its configuration id and its contractor.
	/// </summary>
	public class ReplicationNodeDescription
	{
		public ReplicationNodeDescription(DataRow row)
		{
			Id = Utils.GetGuid(row, "ID_REPLICATION_CONFIG");
			ContractorName = Utils.GetString(row, "CONTRACTOR_NAME");
			GlobalCode = Utils.GetString(row, "GLOBAL_CODE");
			IsCenter = Utils.GetBool(row, "IS_CENTER");
			IsSelf = Utils.GetBool(row, "IS_SELF");
		}

		/// <summary>
		/// ID_REPLICATION_CONFIG of the node.
		/// </summary>
		public Guid Id { get; private set; }

		public string ContractorName { get; private set; }

		public string GlobalCode { get; private set; }

		public bool IsCenter { get; private set; }

		public bool IsSelf { get; private set; }

		public override string ToString()
		{
			return ContractorName;
		}
	}
}
