using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Client;
using ralraRex.LabelPrinting.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.SmartBarCodeScan.Client
{
	/// <summary>
	/// Ввод фактического количества по строке документа. При включённой печати этикеток по
	/// подтверждению печатает этикетки строки на введённое количество по выбранному сценарию,
	/// без формы печати; ошибка печати остаётся в ErrorMessage.
	/// </summary>
	public class XtraFormQuantity : XtraForm
	{
		private readonly Button buttonOk = new Button();
		private readonly Button buttonCancel = new Button();

		public XtraFormQuantity()
		{
			Text = "Количество";
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(260, 80);

			SpinEditQuantity = new SpinEdit();
			SpinEditQuantity.SetBounds(12, 12, 236, 22);
			buttonOk.Text = "OK";
			buttonOk.SetBounds(62, 46, 90, 25);
			buttonOk.Click += buttonOk_Click;
			buttonCancel.Text = "Отмена";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(158, 46, 90, 25);

			Controls.Add(SpinEditQuantity);
			Controls.Add(buttonOk);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
		}

		public SpinEdit SpinEditQuantity { get; private set; }

		/// <summary>Печатать этикетки строки по подтверждению.</summary>
		public bool PrintLabel { get; set; }

		/// <summary>Строка документа, по которой вводят количество.</summary>
		public DocumentItem Item { get; set; }

		/// <summary>Сценарий печати этикеток.</summary>
		public Guid? PrintScenarioId { get; set; }

		/// <summary>Текст ошибки последней печати; null, если печать прошла или не нужна.</summary>
		public string ErrorMessage { get; private set; }

		protected override void OnShown(EventArgs e)
		{
			ErrorMessage = null;
			SpinEditQuantity.Focus();
			base.OnShown(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			// Форма живёт всё время сканирования: следующая строка начинает с доступным вводом.
			SpinEditQuantity.Enabled = true;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			ErrorMessage = null;
			if (PrintLabel && Item != null)
			{
				try
				{
					Print();
				}
				catch (Exception ex)
				{
					ErrorMessage = ex.Message;
				}
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Лоты накладной строки, из них строки печати этой позиции (ID_DOCUMENT_ITEM), количество —
		/// введённое, этикеток — с округлением вверх по коэффициенту упаковки, как в форме печати.
		/// </summary>
		private void Print()
		{
			if (!PrintScenarioId.HasValue)
				throw new InvalidOperationException("Не выбран сценарий печати этикеток");
			LABEL_PRINT_SCEN scenario = new LABEL_PRINT_SCEN_BL().List().Find(s => s.ID_LABEL_PRINT_SCEN == PrintScenarioId.Value);
			if (scenario == null)
				throw new InvalidOperationException("Сценарий печати этикеток не найден");

			decimal quantity = SpinEditQuantity.Value;
			if (quantity <= 0)
				return;

			var document = new DataRowItem(0, Item.ID_DOCUMENT_GLOBAL, null, null);
			List<LABEL_PRINT_LOT> lots = new InvoiceLabelPrintAction().GetLots(new[] { document });
			List<LABEL_PRINT_ITEM> items = new LABEL_PRINT_ITEM_BL().Load(lots, Item.IS_KIZ)
				.Where(i => i.ID_DOCUMENT_ITEM == Item.ID_ITEM_GLOBAL)
				.ToList();
			if (items.Count == 0)
				throw new InvalidOperationException(string.Format("Не найдены лоты для печати этикеток: {0}", Item.GOODS_NAME));

			foreach (LABEL_PRINT_ITEM item in items)
			{
				item.QUANTITY = quantity;
				item.LABEL_QUANTITY = (int)Math.Ceiling(quantity / (decimal)item.SCALING_CONVERSIONFACTOR);
				item.SELECTED = true;
			}
			new LabelPrintPrinting(items).Print(scenario);
		}
	}
}
