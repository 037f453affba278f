/*
 * Validates supplier data at two levels. It checks one item within an environment and validation
 * state, or it checks the environment itself against the listed checks, and the params array lets
 * callers pass any number of them. It also resolves the action that a single check yields.
 */
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.SupplierDataCheck.Interfaces
{
	public interface ISupplierDataValidator
	{
		void Validate(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem validatingItem, ValidationArgs args,
			SupplierDataCheckValidationState state);

		void ValidateEnvironment(ISupplierDataCheckEnvironment environment, ValidationArgs args, params TypeSupplierDataCheck[] checks);

		SupplierDataCheckAction GetSupplierDataCheckAction(ISupplierDataCheckEnvironment environment, TypeSupplierDataCheck check);
	}
}
