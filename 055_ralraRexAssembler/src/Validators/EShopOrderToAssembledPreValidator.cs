/*
 * Decides whether an e-shop order may be sent to assembly. Its status must not be one of the three
 * already-assembled codes. For table 0 or 59, when the contractor is the company itself, the user
 * must agree to remove any lost reserve from the order. Validate stores its arguments in fields
 * that the two checks read, so each call overwrites the previous call's values. The reserve check
 * runs only if the status check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Assembler.Validators
{
	public class EShopOrderToAssembledPreValidator
	{
		private readonly IEShopOrderValidatorDataManager _dm;

		private Guid _idEShopOrder;
		private Guid _idContractorGlobal;
		private int _idTable;

		public EShopOrderToAssembledPreValidator()
		{
			_dm = new EShopOrderValidatorDataManager(null);
		}

		/// <summary>
		/// idTable defaults to 0, which leads into the reserve check.
		/// </summary>
		public bool Validate(Guid idEShopOrder, Guid idContractorGlobal, int idTable = 0)
		{
			_idEShopOrder = idEShopOrder;
			_idContractorGlobal = idContractorGlobal;
			_idTable = idTable;

			return ValidateStatus() && ValidateReserve();
		}

		private bool ValidateStatus()
		{
			int status = _dm.GetStatus(_idEShopOrder);

			bool statusIsBad = false;
			// Statuses 31, 32 and 33 each show their message and block the action; any other
			// status passes.
			switch (status)
			{
				case 31:
					MessageBoxEx.ShowInfo("Заказ уже собран и ожидает контроля");
					statusIsBad = true;
					break;
				case 32:
					MessageBoxEx.ShowInfo("Заказ уже собран и проконтролирован");
					statusIsBad = true;
					break;
				case 33:
					MessageBoxEx.ShowInfo("Заказ уже собран, проконтролирован, и по нему создан отложенный чек");
					statusIsBad = true;
					break;
			}

			return !statusIsBad;
		}

		private bool ValidateReserve()
		{
			// Any other table value skips the reserve check and passes.
			if ((_idTable == 0) || (_idTable == 59))
			{
				if (Utils.IsContractorSelf(_idContractorGlobal))
				{
					// An empty map means nothing is missing. Otherwise each entry becomes one
					// line; for example, key "A" with value 2 gives "A - 2шт".
					IDictionary<string, int> losts = _dm.GetLostReserve(_idEShopOrder);
					if (!losts.Any())
						return true;

					StringBuilder sb = new StringBuilder();

					sb.AppendLine("Не хватает следующих товаров:");
					foreach (var lost in losts)
					{
						sb.AppendLine(string.Format("{0} - {1}шт", lost.Key, lost.Value));
					}
					sb.AppendLine();
					sb.AppendLine("Убрать из заказа потерянные позиции и продолжить?");

					var details = sb.ToString();
					var result = MessageBox.Show(details, "Потерянные товары", MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

					if (result == DialogResult.Yes)
					{
						// Answering Yes recalculates the order without the lost positions before
						// the validation passes.
						_dm.RecalculateOrderWithLosts(_idEShopOrder);
						return true;
					}

					return false;
				}

				return true;
			}

			return true;
		}
	}
}
