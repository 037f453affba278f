/*
 * Holds one integer report id tagged XmlProperty, zero until set.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.BusinessObjects {
	[Serializable]
	public class SysOptionProcedureExport1c {
		[XmlProperty]
		public int IdMetaReport { get; set; }
	}
}
