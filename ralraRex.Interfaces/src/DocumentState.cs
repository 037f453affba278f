using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Converts a document state between the enum, its stored mnemocode and its description.
	/// An empty or unknown mnemocode gives NotSaved.
	/// </summary>
	[Serializable]
	public class DocumentState
	{
		private static readonly string[] mnemocodes = { "", "SAVE", "PROC", "DEL", "NEW", "IMPORTED", "BUSY", "PROBLEM", "KIL_D" };
		private static readonly string[] descriptions = { "Не сохранен", "Сохранен", "Проведен", "Удален", "Новый", "Импортирован", "Занят", "Ошибка", "Закрыт" };

		private readonly EDocumentState state;

		public DocumentState(EDocumentState state)
		{
			this.state = state;
		}

		public DocumentState(string mnemocode)
		{
			state = EDocumentState.NotSaved;
			if (mnemocode == null)
				return;
			string code = mnemocode.Trim().ToUpperInvariant();
			for (int i = 1; i < mnemocodes.Length; i++)
			{
				if (mnemocodes[i] == code)
				{
					state = (EDocumentState)i;
					break;
				}
			}
		}

		public EDocumentState State
		{
			get { return state; }
		}

		/// <summary>
		/// The stored code; null for NotSaved.
		/// </summary>
		public string Mnemocode
		{
			get
			{
				int i = (int)state;
				return i > 0 && i < mnemocodes.Length ? mnemocodes[i] : null;
			}
		}

		public string Description
		{
			get
			{
				int i = (int)state;
				return i >= 0 && i < descriptions.Length ? descriptions[i] : state.ToString();
			}
		}

		public override string ToString()
		{
			return Description;
		}
	}
}
