namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// What an edit form (BaseForm) of a controller does with its object: shows it, takes the
	/// user's input back into it, checks it, and makes its controls editable or read-only.
	/// </summary>
	public interface IBaseFormMethods
	{
		/// <summary>
		/// The name of the object's kind, for the form's title.
		/// </summary>
		string DocumentType { get; }

		void Object2Control(IBusinessObject editObject);

		void Control2Object(IBusinessObject editObject);

		void SetControlsState(bool canModify);

		bool ValidateObject(IBusinessObject editObject);
	}
}
