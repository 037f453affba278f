using ralraRex.Client.Core.Controls;

namespace ralraRex.Movement.Client.Forms
{
	/// <summary>
	/// Добавление строк перемещения, найденных панелью поиска (MovementForm.AddItems): строки
	/// сравниваются, считаются и резервируются как в BaseAddItemsHelperMovement; загрузка с
	/// терминала (AddItemsFromPDA) берёт сам базовый помощник.
	/// </summary>
	public class AddItemsHelperMovement : BaseAddItemsHelperMovement
	{
		public AddItemsHelperMovement(MovementForm form, ValuesChangedEventArgs valuesChangedEventArgs)
			: base(form, valuesChangedEventArgs)
		{
		}
	}
}
