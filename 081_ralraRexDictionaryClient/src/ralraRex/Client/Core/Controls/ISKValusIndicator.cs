namespace ralraRex.Client.Core.Controls
{
	/// <summary>
	/// Values a control can report as its current SK value.
	/// </summary>
	public enum SKValus
	{
		SK, ISK, ESK, KIZ,
		// Режим поиска акта приёмки по перемещению (127): панель принимает только коды маркировки.
		sv_prices = KIZ,

		// Синоним: индивидуальный код маркировки.
		KizIndividualCode = KIZ
	}

	/// <summary>
	/// Интерфейс для контролов, которые хотят оповещать о том, что в них меняется
	/// текущее значение SK.
	/// </summary>
	public interface ISKValusIndicator
	{
		SKValus GetCurrentSkValus();
	}
}
