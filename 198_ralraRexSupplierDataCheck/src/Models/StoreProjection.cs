/*
 * Plain data holder for a store, with its type (id, global id, name, mnemocode) and the ids of its
 * contractor. It has no logic and no defaults.
 */
namespace ralraRex.SupplierDataCheck.Models {
	using System;

	public class StoreProjection {
		public long Id { get; set; }
		public Guid IdGlobal { get; set; }
		public long IdStoreType { get; set; }
		public Guid IdStoreTypeGlobal { get; set; }
		public string Name { get; set; }
		public string TypeName { get; set; }
		public string TypeMnemocode { get; set; }
		public long IdContractor { get; set; }
		public Guid IdContractorGlobal { get; set; }
	}
}
