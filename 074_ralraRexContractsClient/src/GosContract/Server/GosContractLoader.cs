/*
 * Reads one contract and its goods lines from a reader with two result sets. The first row of the
 * first set becomes Item, and the second set is read by a generic goods loader and appended to
 * Item.Goods. Any extra rows in the first set are ignored, because the loop breaks after one.
 */
using System.Data.SqlClient;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;

namespace ralraRex.Contracts.Client.GosContract.Server
{
    public class GosContractLoader : GenericCollectionDataLoader<GOS_CONTRACT>
    {
        private GOS_CONTRACT _item;
        public GOS_CONTRACT Item { get { return _item; } }

        private readonly GenericCollectionDataLoader<GOS_CONTRACT_GOODS> _detailLoader = new GenericCollectionDataLoader<GOS_CONTRACT_GOODS>();

        protected override void InternalRead(SqlDataReader reader)
        {
            while (reader.Read())
            {
                _item = Create();
                break;
            }

            if (!reader.NextResult()) return;
            _detailLoader.Read(this, new SqlDataReaderEventArgs(reader));
            {
                if (_detailLoader.Collection.Count > 0)
                    _item.Goods.AddRange(_detailLoader.Collection);
            }
        }
    }
}
