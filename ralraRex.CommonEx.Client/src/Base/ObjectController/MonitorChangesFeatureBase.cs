/*
 * Decides, when the user closes an edit form without OK, whether the object changed and what to do
 * about it. LoadComplete and AfterSave take a text snapshot of the object's readable values
 * through Describe. EditingFormClosing pulls the form's input into the object, takes a new
 * snapshot and asks the user only when the two texts differ. Saving goes through the controller
 * when there is one and the form is a BaseForm; otherwise it goes through the overridable validate
 * and save hooks, which derived monitors replace.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// Asks whether to save when the user closes the edit form (not with OK) after changing the
	/// object: yes saves (the form stays open if the object fails its checks), no closes without
	/// saving, cancel keeps the form open. Changes are found by comparing the object's values with
	/// those it had when the form showed it (or when it was last saved).
	/// </summary>
	public class MonitorChangesFeatureBase : ObjectControllerFeature
	{
		/// <summary>
		/// How deep Describe goes: the object (3), a collection property (2), each item (1), and
		/// the items' simple values (0); a collection inside an item adds only its name.
		/// </summary>
		private const int Depth = 3;

		private readonly BaseObjectController _controller;
		private string _state;

		public MonitorChangesFeatureBase(BaseObjectController controller)
		{
			_controller = controller;
		}

		public override void LoadComplete(object editObject, bool isReadOnly, EEditMode editMode)
		{
			// A null snapshot marks a read-only form, and closing such a form never asks.
			_state = isReadOnly ? null : Describe(editObject);
		}

		public override void AfterSave(object editObject, EEditMode editMode)
		{
			_state = Describe(editObject);
		}

		public override void EditingFormClosing(object editObject, bool isReadOnly, Form editingForm, FormClosingEventArgs e)
		{
			if (e.Cancel || isReadOnly || _state == null)
				return;
			// Only a close the user starts is checked, and not one ending with OK.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			if (editingForm.DialogResult == DialogResult.OK)
				return;
			// Input still held only in the controls is moved into the object first, so it is part
			// of the comparison.
			UpdateEditingObject(editingForm, editObject);
			if (Describe(editObject) == _state)
				return;

			// The default button is the third one, Cancel, so pressing Enter keeps the form open.
			DialogResult answer = MessageBox.Show("Документ изменён. Сохранить изменения?", "Вопрос",
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
			IMonitorChangesState state = editObject as IMonitorChangesState;
			// Objects that track the question get the answer as its DialogResult number.
			if (state != null)
				state.Confrimation = (int)answer;
			if (answer == DialogResult.Cancel)
			{
				e.Cancel = true;
				return;
			}
			if (answer != DialogResult.Yes)
				return;

			BaseForm baseForm = editingForm as BaseForm;
			if (_controller != null && baseForm != null)
			{
				// A failed save keeps the form open so the user can correct the object.
				if (!_controller.SaveObject(baseForm))
					e.Cancel = true;
				return;
			}
			if (!ValidateEditingObject(editingForm, editObject))
			{
				e.Cancel = true;
				return;
			}
			SaveEditingObject(editingForm, editObject);
			// A new snapshot is taken so a later close compares against what was just saved.
			_state = Describe(editObject);
		}

		/// <summary>
		/// Takes the user's input from the form into the object.
		/// </summary>
		protected virtual void UpdateEditingObject(Form editingForm, object editObject)
		{
			IBaseFormMethods methods = editingForm as IBaseFormMethods;
			if (methods != null)
				methods.Control2Object((IBusinessObject)editObject);
		}

		protected virtual bool ValidateEditingObject(Form editingForm, object editObject)
		{
			IBaseFormMethods methods = editingForm as IBaseFormMethods;
			return methods == null || methods.ValidateObject((IBusinessObject)editObject);
		}

		protected virtual void SaveEditingObject(Form editingForm, object editObject)
		{
			// With no controller, as for MonitorChangesFeature, saving is left to an override.
			if (_controller != null)
				_controller.Save((IBusinessObject)editObject);
		}

		/// <summary>
		/// The object's values (and those of its rows) as text.
		/// </summary>
		private static string Describe(object value)
		{
			StringBuilder text = new StringBuilder();
			Describe(value, text, Depth);
			return text.ToString();
		}

		private static bool IsSimple(Type type)
		{
			// Nullable types are judged by their value type, so int? counts as simple, like int.
			Type underlying = Nullable.GetUnderlyingType(type) ?? type;
			return underlying.IsPrimitive || underlying.IsEnum || underlying == typeof(string) || underlying == typeof(decimal)
				|| underlying == typeof(DateTime) || underlying == typeof(Guid) || underlying == typeof(TimeSpan);
		}

		private static void Describe(object value, StringBuilder text, int depth)
		{
			if (value == null)
			{
				text.Append("null;");
				return;
			}
			Type type = value.GetType();
			if (IsSimple(type))
			{
				// Invariant culture gives the same text for the same value whatever the user's
				// settings, and each value ends with ';'. Example: Name "A", Sum 1.5 and an empty
				// Rows list give Name=A;Sum=1.5;Rows=[].
				text.Append(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)).Append(';');
				return;
			}
			// At depth 0 only simple values, handled above, are written; anything else adds
			// nothing.
			if (depth == 0)
				return;
			IEnumerable items = value as IEnumerable;
			// A string is also IEnumerable, but it was already caught as simple above.
			if (items != null)
			{
				text.Append('[');
				foreach (object item in items)
					Describe(item, text, depth - 1);
				text.Append(']');
				return;
			}
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.Name == "Error")
					continue;
				// Object-valued properties that are not collections are skipped, so references to
				// other objects stay out of the text.
				if (!IsSimple(property.PropertyType) && !typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
					continue;
				object propertyValue;
				try
				{
					propertyValue = property.GetValue(value, null);
				}
				catch (TargetInvocationException)
				{
					// A property whose getter throws is left out instead of stopping the check on
					// close.
					continue;
				}
				text.Append(property.Name).Append('=');
				Describe(propertyValue, text, depth - 1);
			}
		}
	}
}
