using System;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Ошибка выполнения задачи; хранит настройки задачи, в которой она возникла.
	/// </summary>
	[Serializable]
	public class TaskException : Exception
	{
		public TaskException(ITaskSettings settings, Exception innerException)
			: base(innerException.Message, innerException)
		{
			Settings = settings;
		}

		public ITaskSettings Settings { get; private set; }
	}
}
