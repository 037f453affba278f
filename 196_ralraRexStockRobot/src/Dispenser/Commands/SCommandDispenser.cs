using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Dispenser.Commands
{
	/// <summary>
	/// Сообщение для "запроса состояния" устройства
	/// </summary>
	public class SCommandDispenser : BaseCommand
	{
		/// <summary>
		/// Command 'S', which has no fields of its own.
		/// </summary>
		public SCommandDispenser()
			: base()
		{
			MessageId = 'S';
		}
	}
}
