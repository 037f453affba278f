using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// A behaviour added to a controller (BaseObjectController.AddFeature): the controller calls
	/// its hooks as it loads, checks, saves and closes the object. A hook does nothing unless the
	/// feature overrides it.
	/// </summary>
	public abstract class ObjectControllerFeature
	{
		/// <summary>
		/// Whether the feature applies to this object.
		/// </summary>
		public virtual bool IsEnabled(object editObject)
		{
			return true;
		}

		/// <summary>
		/// The object was loaded, before the form shows it.
		/// </summary>
		public virtual void AfterLoad(object editObject, EEditMode editMode)
		{
		}

		/// <summary>
		/// The form shows the object; isReadOnly when the user can't change it.
		/// </summary>
		public virtual void LoadComplete(object editObject, bool isReadOnly, EEditMode editMode)
		{
		}

		/// <summary>
		/// The user's input is in the object and its checks are about to run.
		/// </summary>
		public virtual void BeforeValidate(object editObject, EEditMode editMode)
		{
		}

		/// <summary>
		/// The object passed its checks and is about to be saved.
		/// </summary>
		public virtual void AfterValidate(object editObject, EEditMode editMode)
		{
		}

		/// <summary>
		/// The object was saved.
		/// </summary>
		public virtual void AfterSave(object editObject, EEditMode editMode)
		{
		}

		/// <summary>
		/// The form is closing; the feature may cancel the close through e.
		/// </summary>
		public virtual void EditingFormClosing(object editObject, bool isReadOnly, Form editingForm, FormClosingEventArgs e)
		{
		}
	}
}
