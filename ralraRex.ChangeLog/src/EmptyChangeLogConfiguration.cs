using ralraRex.ChangeLog.Interfaces;
using ralraRex.Serialization.Models;

namespace ralraRex.ChangeLog
{
	/// <summary>
	/// Change log settings set in code: logging off, MongoDB sink, no compression.
	/// </summary>
	public class EmptyChangeLogConfiguration : IChangeLogConfiguration
	{
		public EmptyChangeLogConfiguration()
		{
			Source = "Code";
			LogWriter = TypeLogWriter.MongoDb;
			CompressionMode = CompressionMode.Zip;
		}

		public string Source { get; set; }

		public bool IsEnabled { get; set; }

		public bool SelfTest { get; set; }

		public TypeLogWriter LogWriter { get; set; }

		public bool UseCompression { get; set; }

		public CompressionMode CompressionMode { get; set; }

		public virtual void Load()
		{
		}
	}
}
