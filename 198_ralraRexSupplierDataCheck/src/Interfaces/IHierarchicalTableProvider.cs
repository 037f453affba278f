/*
 * Returns, as a list, the child Guids under a root Guid for a given PRICING_CONDITION_PARAM.
 */
using System;
using System.Collections.Generic;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.SupplierDataCheck.Interfaces {
	public interface IHierarchicalTableProvider {
		IList<Guid> GetChildren(PRICING_CONDITION_PARAM param, Guid idRoot);
	}
}
