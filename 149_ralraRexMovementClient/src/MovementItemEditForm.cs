using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client
{
    /// <summary>
    /// Форма редактирования позиции документа
    /// </summary>
    public partial class MovementItemEditForm : Form
    {
        /// <summary>
        /// конструктор формы
        /// </summary>
        public MovementItemEditForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Перенос значений с контролов в объект
        /// </summary>
        /// <param name="editObject">Объект</param>
        public void Control2Object(MOVEMENT_ITEM editObject)
        {
            // Only the order link is written back; the line's other fields stay unchanged.
            editObject.ID_AUCTION_ORDER = editAuctionOrder.Id;
        }

        /// <summary>
        /// Перенос значений из объекта в контролы
        /// </summary>
        /// <param name="editObject">Объект</param>
        public void Object2Control(MOVEMENT_ITEM editObject)
        {
            editAuctionOrder.Id = editObject.ID_AUCTION_ORDER;

            // The supplier comes from the lot the goods move out of, so only that supplier's
            // orders are offered.
            var lotBl = new ralraRex.Server.Core.LOT_BL();
            var lot = lotBl.Load(editObject.ID_LOT_FROM);
            editAuctionOrder.SupplierId = lot.ID_SUPPLIER;

            // The product's active substance further narrows the orders offered.
            var goodsBl = new ralraRex.Dictionary.Server.GOODS_BL2();
            var goods = goodsBl.Load(editObject.ID_GOODS);
            editAuctionOrder.SubstanceId = goods.ID_SUBSTANCE;
        }
    }
}
