using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	/// <summary>
	/// Единицы измерения товара (коэффициенты пересчёта): загрузка, проверка и сохранение через
	/// SCALING_RATIO_BL, правка в ScalingRatioFormDict. Новая единица - для товара фильтра списка
	/// (ScalingRatioPluginComponent), 1/1 с коэффициентом ШК 1.
	/// </summary>
	public class ScalingRatioController : BaseObjectController
	{
		private readonly SCALING_RATIO_BL _bl = new SCALING_RATIO_BL();

		public ScalingRatioController(IGridController gridController)
			: base(gridController)
		{
		}

		public override BaseForm EditForm
		{
			get { return new ScalingRatioFormDict(); }
		}

		public override bool CanNavigate
		{
			get { return false; }
		}

		public override bool Lockable
		{
			get { return false; }
		}

		public override string LockResourceCode
		{
			get { return "SCALING_RATIO"; }
		}

		/// <summary>
		/// Удалённая единица (DATE_DELETED задана) только просматривается.
		/// </summary>
		public override bool CanModifyObject(IBusinessObject editObject)
		{
			return ((SCALING_RATIO)editObject).DATE_DELETED == DateTime.MinValue;
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			if (editMode == EEditMode.Add)
				return new SCALING_RATIO { ID_GOODS = FilterGoodsId(), NUMERATOR = 1, DENOMINATOR = 1, CONVERSIONFACTOR = 1 };

			var ratio = (SCALING_RATIO)_bl.Load(dataRowItem.Id);
			// Копия - новая единица того же товара, не заблокированная.
			if (editMode == EEditMode.Copy)
			{
				ratio.ID_SCALING_RATIO = 0;
				ratio.BLOCKED_FOR_EDIT = 0;
			}
			return ratio;
		}

		public override void Save(IBusinessObject item)
		{
			var ratio = (SCALING_RATIO)item;
			ratio.ID_SCALING_RATIO = _bl.Save(ratio);
		}

		/// <summary>
		/// Товар и единица заданы, числитель и знаменатель больше нуля; иначе сообщение и false.
		/// </summary>
		public bool ValidateObject(IBusinessObject editObject)
		{
			string error = ValidationError((SCALING_RATIO)editObject);
			if (error == null)
				return true;
			MessageBox.Show(error, "Коэффициент пересчета", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>
		/// Текст первой ошибки единицы; null - ошибок нет.
		/// </summary>
		private static string ValidationError(SCALING_RATIO ratio)
		{
			if (ratio.ID_GOODS == 0)
				return "Не выбран товар.";
			if (ratio.ID_UNIT == 0)
				return "Не выбрана единица измерения.";
			if (ratio.NUMERATOR <= 0 || ratio.DENOMINATOR <= 0)
				return "Числитель и знаменатель должны быть больше нуля.";
			return null;
		}

		private long FilterGoodsId()
		{
			if (GridController == null || GridController.PluginForm == null)
				return 0;
			foreach (IPluginComponent component in GridController.PluginForm.ComponentList)
			{
				var filter = component as ScalingRatioPluginComponent;
				if (filter != null)
					return filter.IdGoods;
			}
			return 0;
		}
	}
}
