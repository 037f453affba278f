using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Ход обновления для клиентов первого поколения: датированное сообщение и состояние.
	/// </summary>
	[Serializable]
	public class UpdateProgressArgs : EventArgs
	{
		public UpdateProgressArgs(string message, UpdateProgressState state)
		{
			Message = message;
			State = state;
		}

		public string Message { get; private set; }

		public UpdateProgressState State { get; private set; }
	}
}
