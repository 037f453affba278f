using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// A modal "please wait" window shown while a task runs: its caption, text and progress, a
	/// cancel request, and Wait, which shows it until the task ends.
	/// </summary>
	public interface IBusyForm : IDisposable
	{
		string Caption { get; set; }

		string Message { get; set; }

		bool ShowEstimatedTime { get; set; }

		bool ShowProgress { get; set; }

		int MaxSteps { get; set; }

		int CurrentStep { get; set; }

		/// <summary>
		/// Raised when the user asks to cancel.
		/// </summary>
		event Action<IBusyForm> Canceling;

		/// <summary>
		/// Shows the window over ownerForm until the task has ended.
		/// </summary>
		void Wait(Task task, IWin32Window ownerForm);

		void Close();
	}
}
