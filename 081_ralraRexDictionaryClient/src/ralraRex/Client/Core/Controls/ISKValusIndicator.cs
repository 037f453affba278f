namespace ralraRex.Client.Core.Controls
{
	/// <summary>
	/// Values a control can report as its current SK value.
	/// </summary>
	public enum SKValus { SK, ISK, ESK, KIZ }

	/// <summary>
	/// Интерфейс для контролов, которые хотят оповещать о том, что в них меняется
	/// текущее значение SK.
	/// </summary>
	public interface ISKValusIndicator
	{
		SKValus GetCurrentSkValus();
	}
}
