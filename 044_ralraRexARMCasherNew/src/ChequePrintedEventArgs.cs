using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasherNew
{
	/// <summary>
	/// Данные об успешном выполнении печати чека
	/// </summary>
	public class ChequePrintedEventArgs : EventArgs
	{
		/// <summary>
		/// Set only through the constructor.
		/// </summary>
		public CHEQUE Cheque 
		{
			get; private set;
		}

		public ChequePrintedEventArgs(CHEQUE cheque)
		{
			this.Cheque = cheque;
		}
	}
}
