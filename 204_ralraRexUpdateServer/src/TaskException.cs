/*
 * Wraps an exception raised by a task together with that task's settings, reusing the inner
 * exception's message as its own.
 */
using System;
using System.Runtime.Serialization;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Ошибка выполнения задачи; хранит настройки задачи, в которой она возникла.
	/// </summary>
	[Serializable]
	public class TaskException : Exception
	{
		/// <summary>
		/// innerException must not be null, since its Message is read in the base constructor call.
		/// </summary>
		public TaskException(ITaskSettings settings, Exception innerException)
			: base(innerException.Message, innerException)
		{
			Settings = settings;
		}

		protected TaskException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Settings = (ITaskSettings)info.GetValue("Settings", typeof(ITaskSettings));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Settings is stored under the key "Settings", the same key the serialization
			// constructor reads back.
			info.AddValue("Settings", Settings, typeof(ITaskSettings));
		}

		public ITaskSettings Settings { get; private set; }
	}
}
