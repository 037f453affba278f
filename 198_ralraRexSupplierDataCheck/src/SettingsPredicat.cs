/*
 * A delegate that tests an untyped entity and returns true or false.
 */
namespace ralraRex.SupplierDataCheck
{
	public delegate bool SettingsPredicat(object entity);
}
