using System;

namespace ralraRex.Request.BusinessObjects
{
	/// <summary>
	/// Describes which requests should be rendered waiting
	/// </summary>
	public class RequestWaitingSelectionDescription
	{
		private RequestWaitingSelection selection;
		public RequestWaitingSelection Selection { get { return selection; } }

		public RequestWaitingSelectionDescription(RequestWaitingSelection selection)
		{
			this.selection = selection;
			switch (selection)
			{
				case RequestWaitingSelection.LastDays:
					break;
				case RequestWaitingSelection.Period:
					break;
				default: break;
			}
		}

		/// <summary>
		/// Matches the enum name without regard to case. Unknown and null codes fall back to
		/// LastDays.
		/// </summary>
		public static RequestWaitingSelection GetRequestWaitingSelection(string selectionCode)
		{
			foreach (RequestWaitingSelection value in Enum.GetValues(typeof(RequestWaitingSelection)))
				if (selectionCode != null && value.ToString().ToLower().Equals(selectionCode.ToLower()))
					return value;
			return RequestWaitingSelection.LastDays;
		}
	}
}
