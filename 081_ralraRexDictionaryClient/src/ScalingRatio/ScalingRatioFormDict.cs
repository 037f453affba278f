/*
 * Edits one SCALING_RATIO record: Object2Control copies its goods, unit, numerator, denominator,
 * alias and conversion factor into the controls, Control2Object writes them back, and
 * SetControlsState enables controls from the edit right and the record's blocking flag. Validation
 * is passed to the controller, cast to ScalingRatioController. SetUnitEnabled only narrows the
 * unit selector's current state, so it must run after SetControlsState to have effect.
 */
#region

using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;

#endregion

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	public partial class ScalingRatioFormDict : BaseForm, IBaseFormMethods
	{
		public ScalingRatioFormDict()
		{
			InitializeComponent();
		}

		public void SetUnitEnabled(bool isWeight)
		{
			// Can switch the selector off but never on: with isWeight false the current Enabled
			// value is kept.
			mpsUnit.Enabled = mpsUnit.Enabled && !isWeight;
		}

		#region IBaseFormMethods Implementation

		public void Object2Control(IBusinessObject editObject)
		{
			var ratio = (SCALING_RATIO) editObject;
			mpsGoods.Id = ratio.ID_GOODS;
			mpsUnit.Id = ratio.ID_UNIT;
			neNumerator.Value = ratio.NUMERATOR;
			neDenominator.Value = ratio.DENOMINATOR;
			tbAlias.Text = ratio.ALIAS;
			conversionFactor.Value = ratio.CONVERSIONFACTOR;
		}

		public void SetControlsState(bool canModify)
		{
			var ratio = (SCALING_RATIO) EditObject;
			// Goods can be picked only while ID_GOODS is still 0, so a saved ratio keeps its
			// goods.
			mpsGoods.Enabled = canModify && ratio.BLOCKED_FOR_EDIT == 0 && ratio.ID_GOODS == 0;
			mpsUnit.Enabled = canModify && ratio.BLOCKED_FOR_EDIT == 0;
			neNumerator.Enabled = canModify && ratio.BLOCKED_FOR_EDIT == 0;
			neDenominator.Enabled = canModify && ratio.BLOCKED_FOR_EDIT == 0;
			tbAlias.Enabled = canModify;
			conversionFactor.Enabled = canModify;
		}

		public void Control2Object(IBusinessObject editObject)
		{
			var ratio = (SCALING_RATIO) editObject;

			ratio.ID_GOODS = mpsGoods.Id;
			ratio.ID_UNIT = mpsUnit.Id;
			int numerator = (int) neNumerator.Value;
			int denominator = (int) neDenominator.Value;
			ratio.NUMERATOR = numerator;
			ratio.DENOMINATOR = denominator;
			ratio.ALIAS = tbAlias.Text;
			int convFactor = (int) conversionFactor.Value;
			// A factor left at 0 is stored as 1, e.g. an untouched box gives 1.
			ratio.CONVERSIONFACTOR = convFactor == 0 ? 1 : convFactor;
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
			return ((ScalingRatioController) _controller).ValidateObject(editObject);
		}

		public string DocumentType
		{
			get { return "Коэффициент пересчета"; }
		}

		#endregion
	}
}
