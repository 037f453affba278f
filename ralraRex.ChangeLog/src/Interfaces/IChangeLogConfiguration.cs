using ralraRex.Serialization.Models;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// The change log settings: whether changes are logged, the sink, whether the program checks
	/// the sink at start, and the compression of the logged entities.
	/// </summary>
	public interface IChangeLogConfiguration
	{
		string Source { get; }

		bool IsEnabled { get; }

		bool SelfTest { get; }

		TypeLogWriter LogWriter { get; }

		bool UseCompression { get; }

		CompressionMode CompressionMode { get; }

		void Load();
	}
}
