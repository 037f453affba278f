/*
 * Edit controller for contract goods lines, built on TemplateController. New lines get their goods
 * id, the master contract Guid and the contractor looked up through a stored procedure.
 * ChangePrice and ChangeProducer load a line and show an input dialog. A line that has movement is
 * preserved, and the change is saved on a clone that points back to it through ID_PARENT. A line
 * with no movement is updated in place. Lines are read-only once they or their master contract are
 * deleted.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using System;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using System.Windows.Forms;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsController : TemplateController<CONTRACTS_GOODS>
    {
        /// <summary>
        /// Goods id applied only to items created in NewData mode; the parameterless constructor
        /// leaves it 0.
        /// </summary>
        private readonly long _idGoods;

        public ContractsGoodsController()
        {
        }

        public ContractsGoodsController(long idGoods)
        {
            _idGoods = idGoods;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            var item = (CONTRACTS_GOODS)base.Load(dataRowItem, editMode);
            if (editMode == EEditMode.NewData)
            {
                item.ID_GOODS = _idGoods;
                // MasterId is filled only by the GridController setter. Without it the new line
                // gets Guid.Empty, and the contractor is looked up for that Guid.
                item.ID_CONTRACTS_GLOBAL = MasterId;
                item.ID_CONTRACTOR = GetContractorId(item.ID_CONTRACTS_GLOBAL);
            }
            return item;
        }

 
        /// <summary>
        /// Calls USP_GET_CONTRACTS_ID_CONTRACTOR with an output parameter. A DBNull result is
        /// returned as 0.
        /// </summary>
        public long GetContractorId(Guid idContractsGlobal)
        {
            using(var cn = new SqlConnection(new DataService_BL().ConnectionString))
            using(var cmd = new SqlCommand("USP_GET_CONTRACTS_ID_CONTRACTOR", cn){CommandType = CommandType.StoredProcedure})
            {
                cmd.Parameters.AddWithValue("ID_CONTRACTS_GLOBAL", idContractsGlobal);
                SqlParameter pIdContractor = new SqlParameter("ID_CONTRACTOR", SqlDbType.BigInt){ Direction = ParameterDirection.Output };
                cmd.Parameters.Add(pIdContractor);
                cn.Open();
                cmd.ExecuteNonQuery();

                return pIdContractor.Value == DBNull.Value ? 0 : (long)pIdContractor.Value;
            }
        }

        /// <summary>
        /// Works on a separate controller with no grid attached, so only Load, HasMovement and Save
        /// are used on it.
        /// </summary>
        public void ChangePrice(Guid idContractsGoods)
        {
            var controller = new ContractsGoodsController();

            // EditDataSimple is not NewData and the Guid is given, so the base Load fetches the
            // stored line.
            var item = (CONTRACTS_GOODS)controller.Load(new DataRowItem(0, idContractsGoods, string.Empty, string.Empty), EEditMode.EditDataSimple);
            using (var form = new ChangingPriceForm())
            {
                if (form.ShowDialog(item.PRICE) == DialogResult.OK)
                {
                    // A line with movement keeps its old price. A clone with a new Guid and
                    // ID_PARENT set to the original line carries the new price, so both versions
                    // exist after the save.
                    if (controller.HasMovement(idContractsGoods))
                    {
                        var clone = item.Clone();
                        clone.ID_CONTRACTS_GOODS_GLOBAL = Guid.NewGuid();
                        clone.PRICE = form.Price;
                        clone.ID_PARENT = idContractsGoods;
                        controller.Save(clone);
                    }
                    else
                    {
                        item.PRICE = form.Price;
                        controller.Save(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ChangePrice, but it edits SPEC_PRODUCER using the value from
        /// ChangingProducerForm.
        /// </summary>
        public void ChangeProducer(Guid idContractsGoods)
        {
            var controller = new ContractsGoodsController();

            var item = (CONTRACTS_GOODS)controller.Load(new DataRowItem(0, idContractsGoods, string.Empty, string.Empty), EEditMode.EditDataSimple);
            using (var form = new ChangingProducerForm())
            {
                if (form.ShowDialog(item.SPEC_PRODUCER) == DialogResult.OK)
                {
                    if (controller.HasMovement(idContractsGoods))
                    {
                        var clone = item.Clone();
                        clone.ID_CONTRACTS_GOODS_GLOBAL = Guid.NewGuid();
                        clone.SPEC_PRODUCER = form.Producer;
                        clone.ID_PARENT = idContractsGoods;
                        controller.Save(clone);
                    }
                    else
                    {
                        item.SPEC_PRODUCER = form.Producer;
                        controller.Save(item);
                    }
                }
            }
        }

        /// <summary>
        /// Asks USP_CONTRACTS_GOODS_HAS_MOVEMENT through a bit output parameter whether the line
        /// has movement, which decides between cloning and editing in place.
        /// </summary>
        public bool HasMovement(Guid idContractsGoods)
        {
            using (var cn = new SqlConnection(new DataService_BL().ConnectionString))

            using (var cmd = new SqlCommand("USP_CONTRACTS_GOODS_HAS_MOVEMENT", cn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.Parameters.AddWithValue("ID_CONTRACTS_GOODS_GLOBAL", idContractsGoods);
                SqlParameter pHasMovement = new SqlParameter
                                                {
                                                    ParameterName = "HAS_MOVEMENT",
                                                    SqlDbType = SqlDbType.Bit,
                                                    Direction = ParameterDirection.Output
                                                };

                cmd.Parameters.Add(pHasMovement);
                cn.Open();
                cmd.ExecuteNonQuery();
                return (bool)pHasMovement.Value;
            }
        }

        public override BaseForm EditForm
        {
            get { return new ContractsGoodsForm(); }
        }

        /// <summary>
        /// Editing is refused when the line has a DATE_DELETED later than DateTime.MinValue or when
        /// the master contract was marked deleted at GridController assignment.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            CONTRACTS_GOODS item = (CONTRACTS_GOODS)editObject;
            return !(item.DATE_DELETED > DateTime.MinValue || IsMasterDeleted);
        }
    }
}
