/*
 * Edits a contractor's minimum assortment-plan quantities through the grid framework, sending all
 * loading, saving and automatic calculation to a business-logic object made in the constructor.
 * Save and AutoCalc run either directly or inside a modal progress dialog, depending on
 * ShowProgress.
 */
namespace ralraRex.AssortmentPlan.Client
{
	using System.Windows.Forms;
	using ralraRex.AssortmentPlan.BusinessObjects;
	using ralraRex.AssortmentPlan.Server;
	using ralraRex.CommonEx.Base.ObjectController;
	using ralraRex.CommonEx.Controls;
	using ralraRex.CommonEx.Core;
	using ralraRex.MetaData.Client;
	using ralraRex.Dictionary.BusinessObjects;
	using ralraRex.MetaData.Core;
	using System.Collections.Generic;
	using System.ComponentModel;

	public class AssortmentPlanQuantityMinController : BaseObjectController
	{
		/// <summary>
		/// The contractor id is fixed here for every later Load, and ShowProgress starts off false.
		/// </summary>
		public AssortmentPlanQuantityMinController(IGridController controller, long idContractor)
			: base(controller)
		{
			ShowProgress = false;
			this.bl = new AssortmentPlanQuantityMin_BL();
			this._idContractor = idContractor;
		}

		public override bool CanModifyObject(IBusinessObject editObject)
		{
			return true;
		}

		/// <summary>
		/// The row and edit mode are ignored, so every load returns the record for the
		/// constructor's contractor.
		/// </summary>
		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			return this.bl.Load(this._idContractor);
		}

		public override void Save(IBusinessObject item)
		{
			this.InternalSave((AssortmentPlanQuantityMin)item);
		}

		public bool ShowProgress { get; set; }

		/// <summary>
		/// With ShowProgress off, the save runs on the calling thread. With it on, the save runs
		/// from the dialog's DoWork handler while the dialog is shown modally.
		/// </summary>
		private void InternalSave(AssortmentPlanQuantityMin item)
		{
			if (!this.ShowProgress)
			{
				this.bl.Save(item);
			}
			else
			{
				using (ProgressDialog dialog = new ProgressDialog())
				{
					dialog.Init("Выполняется сохранение. Пожалуйста, подождите...", false, new object[0]);
					dialog.DoWork += delegate(object param0, DoWorkEventArgs param1)
					{
						this.bl.Save(item);
					};
					dialog.ShowDialog();
				}
			}
		}

		/// <summary>
		/// This uses the idContractor argument, not the stored contractor id, so the caller chooses
		/// which contractor is recalculated.
		/// </summary>
		public void AutoCalc(long idContractor, List<BASE_ASSORTMENT_PLAN> plan, AssortmentPlanQuantityMinCalculateParam param)
		{
			if (!this.ShowProgress)
			{
				this.bl.AutoCalcQuantityMin(idContractor, plan, param);
			}
			else
			{
				using (ProgressDialog dialog = new ProgressDialog())
				{
					dialog.Init("Выполняется расчет. Пожалуйста, подождите...", false, new object[0]);
					dialog.DoWork += delegate(object param0, DoWorkEventArgs param1)
					{
						this.bl.AutoCalcQuantityMin(idContractor, plan, param);
					};
					dialog.ShowDialog();
				}
			}
		}

		public override BaseForm EditForm
		{
			get
			{
				return new AssortmentPlanQuantityMinForm();
			}
		}

		public override bool CanNavigate
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// With locking off, no lock resource code is needed, so an empty string is returned.
		/// </summary>
		public override bool Lockable
		{
			get
			{
				return false;
			}
		}

		public override string LockResourceCode
		{
			get
			{
				return string.Empty;
			}
		}

		private AssortmentPlanQuantityMin_BL bl;

		private readonly long _idContractor;
	}
}
