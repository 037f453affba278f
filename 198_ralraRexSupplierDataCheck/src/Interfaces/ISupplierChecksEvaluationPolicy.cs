/*
 * Decides, from an untyped entity, a projection and a source, which SupplierDataCheckAction
 * applies: None, Warn or Lock.
 */
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.Interfaces
{
	public interface ISupplierChecksEvaluationPolicy
	{
		SupplierDataCheckAction Validate(object entity, SupplierCheckProjection projection, SupplierDataCheckSource source);
	}
}
