using System;
using System.Collections.Generic;
using ralraRex.Serialization.Models;

namespace ralraRex.ChangeLog.Models
{
	/// <summary>
	/// One entry of the change log: which entity (its type and its serialized state), what
	/// happened, when (UTC), by whom and where, and the extra values the entity adds. The
	/// replication sends its packages in the same form.
	/// </summary>
	public class LogRecord
	{
		public Guid Id { get; set; }

		public string TypeName { get; set; }

		public ChangeType ChangeType { get; set; }

		public DateTime ChangedLocalUtc { get; set; }

		public UserInfo User { get; set; }

		public HostInfo Host { get; set; }

		public Dictionary<string, object> ExtProperties { get; set; }

		public EntityContainer Container { get; set; }
	}
}
