/*
 * Handles a grid row: on a box row it loads that box's contents with GTINUtilsEx.LoadKiz and, on
 * success, merges them back into the data source; other rows use the base presenter. The merge
 * stamps the row's ids on each box, adds new ones to the full list and removes boxes no longer
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.MetaGe;
using Kz = ralraRex.Kiz.Extensions.Bases.Kz;

namespace ralraRex.ActDisassembling.Client
{
	/// <summary>
	/// Класс для работы с КМ для ГТ.
	/// </summary>
	public class ActDisassemblingKizPresenter : KizPresenter
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="editor">Таблица</param>
		public ActDisassemblingKizPresenter(TableEditorControl editor) : base(editor)
		{
		}

		/// <summary>
		/// Основной метод для обработки КМ в строке грида.
		/// </summary>
		public override void Run(bool enabled)
		{
			KizBoxList<ACT_DISASSEMBLING_ITEM> boxList = (KizBoxList<ACT_DISASSEMBLING_ITEM>) Editor.DataSource;
			int currentRowIndex = Editor.CurrentRowIndex;
			// An index out of range or a non-box row goes to the base presenter unchanged.
			if (currentRowIndex < 0 || currentRowIndex >= boxList.Count || !boxList.IsBox(currentRowIndex))
			{
				base.Run(enabled);
				return;
			}

			ACT_DISASSEMBLING_ITEM tarItem = boxList[currentRowIndex];
			Guid kizId = boxList.GetKizId(currentRowIndex);
			IList<KizBox> boxes = boxList.GetBoxes(tarItem.ID_ACT_DISASSEMBLING_ITEM_GLOBAL, kizId);
			// This copy keeps the set from before loading, so it can be compared with the result
			// at the end.
			var oldboxes = new List<KizBox>(boxes);
			if (GTINUtilsEx.LoadKiz(Kz.UI, boxes, enabled))
			{
				Editor.DataGridView.InvalidateRow(Editor.CurrentRowIndex);

				foreach (KizBox kizBoxItem2 in boxes)
				{
					kizBoxItem2.ID_DOCUMENT_ITEM = tarItem.ID_ACT_DISASSEMBLING_ITEM_GLOBAL;
					kizBoxItem2.ID_DOCUMENT_KIZ = kizId;
				}

				IList<KizBox> allBoxes = boxList.AllBoxes();
				foreach (KizBox kizBoxItem in boxes)
				{
					// Boxes that already have a KIZ info id are not added.
					if (kizBoxItem.ID_KIZ_INFO != Guid.Empty)
					{
						continue;
					}

					// A box with the same item, KIZ and real KIZ ids counts as already present.
					if (allBoxes.Any(x => x.ID_DOCUMENT_ITEM == kizBoxItem.ID_DOCUMENT_ITEM && x.ID_DOCUMENT_KIZ == kizBoxItem.ID_DOCUMENT_KIZ && x.ID_KIZ_REAL == kizBoxItem.ID_KIZ_REAL)) continue;
					allBoxes.Add(kizBoxItem);
				}

				// Old boxes that Equals finds in no loaded box have their content removed.
				foreach (KizBox kizBoxItem in oldboxes)
				{
					if (boxes.Any(x => x.Equals(kizBoxItem)))
					{
						continue;
					}

					boxList.RemoveBoxContent(kizBoxItem);
				}
			}
		}
	}
}
