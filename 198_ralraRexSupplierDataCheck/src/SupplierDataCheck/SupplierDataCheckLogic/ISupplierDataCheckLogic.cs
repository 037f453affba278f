/*
 * A check's logic gets its settings through InitParameters. Check then tests one item against an
 * environment and validation state, with an entity cache at hand. C# requires Check to assign both
 * its detail and summary out messages on every normal return.
 */
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	/// <summary>
	/// Интерфейс выполнения проверки поставщика
	/// </summary>
	public interface ISupplierDataCheckLogic
	{
		void InitParameters(ISupplierDataCheckParameter parameter);
		void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage);
	}
}
