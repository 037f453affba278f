/*
 * Looks up an object by its Type and id. The result is untyped, so callers must cast it.
 */
using System;

namespace ralraRex.SupplierDataCheck.Interfaces {
	public interface IEntityCache {
		object GetEntity(Type type, object id);
	}
}
