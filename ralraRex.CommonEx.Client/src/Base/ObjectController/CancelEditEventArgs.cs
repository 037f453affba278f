using System.ComponentModel;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// An object about to be edited (null for a new one); the handler may cancel the edit.
	/// </summary>
	public class CancelEditEventArgs : CancelEventArgs
	{
		private readonly object _editingObject;

		public CancelEditEventArgs(object editingObject)
		{
			_editingObject = editingObject;
		}

		public object EditingObject
		{
			get { return _editingObject; }
		}
	}
}
