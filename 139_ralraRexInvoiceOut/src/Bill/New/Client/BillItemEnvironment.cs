/*
 * Holds the pricing context of a bill line item: its price source, the contract goods it belongs
 * to and the calculation handler, all set once by the constructor and exposed read-only. A static
 * check decides from a price source and contract goods whether pricing entries may be edited.
 */
namespace ralraRex.InvoiceOut.Bill.New.Client {
	public class BillItemEnvironment {
        /// <summary>
        /// 获取价格来源
        /// </summary>
        private PriceSource priceSource;
        /// <summary>
        /// 当前商品所在的合同
        /// </summary>
        private ralraRex.Contracts.BusinessObjects.CONTRACTS_GOODS contractsGoods;
        /// <summary>
        /// 计算价格调用处理程序
        /// </summary>
        private CalculateBillItemHandler calculateItemHandler;

        public PriceSource PriceSource {
            get {
                return priceSource;
            }
        }
        public ralraRex.Contracts.BusinessObjects.CONTRACTS_GOODS ContractsGoods {
            get {
                return contractsGoods;
            }
        }
        public CalculateBillItemHandler CalculateItemHandler {
            get {
                return calculateItemHandler;
            }
        }

        public static bool CanEditPricingEntries(PriceSource ps, ralraRex.Contracts.BusinessObjects.CONTRACTS_GOODS cg) {
			// True only when contract goods are given and their PRICE is above zero; null or
			// zero-priced contract goods leave editing open.
			bool isGiftContractGoods = (cg != null && cg.PRICE > 0);
			// Editing is allowed only for Goods and DynamicPriceList without such priced contract
			// goods: Goods with PRICE 5 gives false, Goods with no contract gives true, Lot is
			// always false.
			switch (ps) {
				case PriceSource.Goods:
					return !isGiftContractGoods;
				case PriceSource.Lot:
					return false;
				case PriceSource.PriceList:
                    return false;
				case PriceSource.DynamicPriceList:
					return !isGiftContractGoods;
				default:
					return false;
			}
        }

        /// <summary>
        /// No argument is checked; a null contract or handler is stored as given.
        /// </summary>
        public BillItemEnvironment(PriceSource priceSource, ralraRex.Contracts.BusinessObjects.CONTRACTS_GOODS contractsGoods, CalculateBillItemHandler calculateItemHandler) {
            this.priceSource = priceSource;
            this.contractsGoods = contractsGoods;
            this.calculateItemHandler = calculateItemHandler;
        }
        
    }
}
