/*
 * Checks one act line that carries KIZ marks: if the item list gives no KIZ id for the line, it
 * compares the scanned KIZ count with QUANTITY_FROM. If an id is found and the supplier is not
 * trusted, it compares each box's supplier KIZ with the real one. Both messages are set only on a
 * mismatch.
 */
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.Kiz.Presentations.BasePresentations;
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDisassembling.Client.Validation
{
	public static class InvalidActDisassemblingItemKizValidation
	{
		/// <summary>
		/// Validates the specified obj.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="item">The item.</param>
		/// <param name="message">The message.</param>
		/// <param name="summaryMessage">The summary message.</param>
		public static void Validate(ACT_DISASSEMBLING obj, ACT_DISASSEMBLING_ITEM item, ref string message, ref string summaryMessage)
		{
			// Lines without IS_KIZ return at once and leave both messages as passed in.
			if (!item.IS_KIZ)
			{
				return;
			}

			var list = obj.Items;
			var index = list.IndexOf(item);
			var kizId = list.GetKizId(index);

			// With an empty id the check is per item: for example, 3 scanned KIZ against
			// QUANTITY_FROM 5 sets both messages.
			if (kizId == Guid.Empty)
			{
				if (item.Kiz.Count != item.QUANTITY_FROM)
				{
					summaryMessage = "Для некоторых строк количество товара не соответствует количеству отсканированных КИЗ";
					message = "Количество отсканированных КИЗ не соответствует количеству товара в строке";
				}
			}
			else
			{
				// For a trusted supplier the box comparison is skipped and nothing is set.
				if (!obj.TrustedSupplier)
				{
					var kizes = list.GetBoxes(item.ID_ACT_DISASSEMBLING_ITEM_GLOBAL, kizId);
					if (kizes.Any(x => x.ID_KIZ_INFO != x.ID_KIZ_REAL))
					{
						summaryMessage = "Для некоторых коробов отсканированные КИЗ не соответствуют информации поставщика";
						message = "Отсканированные КИЗ не соответствуют информации поставщика";
					}
				}
			}
		}
	}
}
