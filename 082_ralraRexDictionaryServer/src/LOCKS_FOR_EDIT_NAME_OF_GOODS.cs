/*
 * Holds an ID, a DESCRIPTION and an IsAdminEnabled flag as plain settable properties with no
 * logic.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;

namespace ralraRex.Dictionary.Server {
	public class LOCKS_FOR_EDIT_NAME_OF_GOODS {
		public int ID {
			get;
			set;
		}

		public string DESCRIPTION {
			get;
			set;
		}

		public bool IsAdminEnabled {
			get;
			set;
		}
	}
}
