/*
 * Checks how document lines are matched to contract lines: GosContractBind.GetGoods and
 * GetVariants for a state contract and a disassembling act line, GetContractsGoods for a purchase
 * contract rebind line, and QuantityUnit for a line's quantity. Each test changes one line object
 * step by step and asserts the search result after every change. Each step therefore depends on
 * the state the earlier steps left behind.
 */
using System;
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using Xunit;

namespace ralraRex.Contracts.Tests
{
    /// <summary>
    /// Document lines of other parts reach the contract checks through the contract interfaces.
    /// </summary>
    public class ContractsBindingTests
    {
        [Fact]
        public void GosContractLineOfADisassemblingActIsBoundOnlyWhileItStillMatchesTheContractGoods()
        {
            var goods = new GOS_CONTRACT_GOODS { ID_GOS_CONTRACT_GOODS = Guid.NewGuid(), ID_GOODS = 5, GOODS = "Аспирин", ControlType = GosContractGoodsContolType.LS };
            var contract = new GOS_CONTRACT();
            contract.Goods.Add(goods);
            var item = new ACT_DISASSEMBLING_ITEM { ID_GOODS = 5 };
            GOS_CONTRACT_GOODS found;

            // The item carries no ID_GOS_CONTRACT_GOODS yet, so the result is Unbind even though
            // its goods match.
            Assert.Equal(GosContractGoodsSearchResult.Unbind, GosContractBind.GetGoods(contract, item, out found));

            item.ID_GOS_CONTRACT_GOODS = goods.ID_GOS_CONTRACT_GOODS;
            Assert.Equal(GosContractGoodsSearchResult.Bind, GosContractBind.GetGoods(contract, item, out found));
            Assert.Same(goods, found);

            // Controlled by goods (LS): another goods on the line breaks the binding; by trade
            // name (TN) the name decides.
            item.ID_GOODS = 6;
            // The item is still bound to the line's id but now names goods 6, while the line holds
            // goods 5.
            Assert.Equal(GosContractGoodsSearchResult.Invalid, GosContractBind.GetGoods(contract, item, out found));
            goods.ControlType = GosContractGoodsContolType.TN;
            // Under TN the result stays Invalid for this item, which sets no GOODS_NAME. A fresh
            // item that carries the line's name gets that line as its only variant.
            Assert.Equal(GosContractGoodsSearchResult.Invalid, GosContractBind.GetGoods(contract, item, out found));
            Assert.Single(GosContractBind.GetVariants(contract, new ACT_DISASSEMBLING_ITEM { GOODS_NAME = "Аспирин" }));
        }

        [Fact]
        public void ContractLineIsFoundPresentAbsentOrInvalidlyBound()
        {
            var line = new CONTRACTS_GOODS { ID_CONTRACTS_GOODS_GLOBAL = Guid.NewGuid(), ID_GOODS = 5 };
            var other = new CONTRACTS_GOODS { ID_CONTRACTS_GOODS_GLOBAL = Guid.NewGuid(), ID_GOODS = 7 };
            var contract = new CONTRACTS_WITH_GOODS();
            var item = new PURCHASE_CONTRACT_REBIND_ITEM { ID_GOODS = 5, ID_CONTRACTS_GOODS_GLOBAL = line.ID_CONTRACTS_GOODS_GLOBAL };
            CONTRACTS_GOODS goods;

            // A null contract is reported first; an empty contract then gives NoGoods.
            Assert.Equal(ContractGoodsSearchResult.NoContract, ContractsGoodsUtils.GetContractsGoods(null, item, out goods));
            Assert.Equal(ContractGoodsSearchResult.NoGoods, ContractsGoodsUtils.GetContractsGoods(contract, item, out goods));

            contract.Goods.Add(line);
            contract.Goods.Add(other);
            // Called after both lines are added and before the search that is expected to find
            // them.
            contract.MakeGoodsDict();
            // Found, because the bound global id names a line that holds the item's own goods 5.
            Assert.Equal(ContractGoodsSearchResult.Found, ContractsGoodsUtils.GetContractsGoods(contract, item, out goods));
            Assert.Same(line, goods);

            // Bound to a line of other goods while a line of its own goods exists.
            item.ID_CONTRACTS_GOODS_GLOBAL = other.ID_CONTRACTS_GOODS_GLOBAL;
            Assert.Equal(ContractGoodsSearchResult.InvalidBind, ContractsGoodsUtils.GetContractsGoods(contract, item, out goods));

            // Goods the contract does not hold at all.
            item.ID_GOODS = 9;
            Assert.Equal(ContractGoodsSearchResult.NotFound, ContractsGoodsUtils.GetContractsGoods(contract, item, out goods));
        }

        [Fact]
        public void QuantityInTheBaseUnitKeepsTheFractionOfAPack()
        {
            var item = new PURCHASE_CONTRACT_REBIND_ITEM { QTY = 3, NUMERATOR = 1, DENOMINATOR = 2 };
            // 3 × 1 / 2 = 1.5: a 1/2 ratio scales the quantity down to part of a pack.
            Assert.Equal(1.5m, ContractsGoodsUtils.QuantityUnit(item));

            // A whole-pack ratio leaves the quantity as it is.
            item.NUMERATOR = 2;
            item.DENOMINATOR = 1;
            Assert.Equal(3m, ContractsGoodsUtils.QuantityUnit(item));
        }
    }
}
