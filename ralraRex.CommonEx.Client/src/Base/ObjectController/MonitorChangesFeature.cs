using System.Windows.Forms;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// The change monitor of an edit form that is not a controller's BaseForm: the form says how
	/// to take the user's input, check and save the object.
	/// </summary>
	public abstract class MonitorChangesFeature : MonitorChangesFeatureBase
	{
		protected MonitorChangesFeature()
			: base(null)
		{
		}

		protected abstract override void UpdateEditingObject(Form editingForm, object editObject);

		protected abstract override bool ValidateEditingObject(Form editingForm, object editObject);

		protected abstract override void SaveEditingObject(Form editingForm, object editObject);
	}
}
