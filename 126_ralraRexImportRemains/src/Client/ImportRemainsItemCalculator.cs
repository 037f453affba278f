/*
 * Adapts the cached pricing calculator to import-remains data. Supplier, goods and importance come
 * from the current pricing item, and the store comes from the document environment. The base
 * fields must hold exactly these types, or the casts throw.
 */
using System;
using ralraRex.ImportRemains.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ImportRemains.Client {
	public class ImportRemainsItemCalculator : CachedPricingCalculator {
		public ImportRemainsItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels) : base(modelId, linkedPricingModels) {
		}

		protected override long IdSupplier {
			get { return ((IMPORT_REMAINS_ITEM)pricingItem).ID_SUPPLIER; }
		}

		protected override Guid IdGosContractGoods {
			get { return Guid.Empty; }
		}

		protected override long IdGoods {
			get { return ((IMPORT_REMAINS_ITEM)pricingItem).ID_GOODS; }
		}

		protected override bool Important {
			get { return ((IMPORT_REMAINS_ITEM)pricingItem).IMPORTANT; }
		}

		protected override long IdStore {
			get { return ((IMPORT_REMAINS)environment).ID_STORE; }
		}
	}
}
