using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// A stored business entity with references to other entities. Between BeginEdit and EndEdit it
	/// remembers its former field values: CancelEdit restores them, and an update writes only the
	/// fields changed since BeginEdit.
	/// </summary>
	[Serializable]
	public class BusinessObject : DomainObject, IEditableObject, ISupportUpdatedFieldNames
	{
		private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private IBusinessEntityReferenceInstance[] references;

		[NonSerialized]
		private bool localized;

		[NonSerialized]
		private Hashtable editSnapshot;

		/// <summary>
		/// Raised on this object when it starts localizing its references, so that a referencing
		/// object can hand it values first.
		/// </summary>
		[field: NonSerialized]
		public event RefsLocalizingEventHandler RefsLocalizing;

		/// <summary>
		/// The references loaded with the object (null when none were loaded).
		/// </summary>
		[Browsable(false)]
		public IBusinessEntityReferenceInstance[] References
		{
			get { return references; }
			set { references = value; }
		}

		/// <summary>
		/// The referenced object of the given type that the named property points to, or null.
		/// </summary>
		public object GetRef(Type refType, string propertyName)
		{
			if (references == null)
				return null;
			foreach (IBusinessEntityReferenceInstance instance in references)
			{
				if (instance == null || instance.Reference == null || instance.Reference.PropertyName != propertyName)
					continue;
				if (refType == null || refType.IsInstanceOfType(instance.RefObject))
					return instance.RefObject;
			}
			return null;
		}

		/// <summary>
		/// Fits an object that came from another branch (code: that branch's code) into this
		/// database before it is saved: for each reference that takes part in localization, a
		/// referenced business logic that localizes objects (ILocalizer_BL, e.g. the folders) places
		/// this object, and a referenced business object is localized in turn. An object already
		/// localized is left as it is.
		/// </summary>
		public virtual void LocalizeByReferences(string code)
		{
			if (localized)
				return;
			RefsLocalizingEventHandler handler = RefsLocalizing;
			if (handler != null)
				handler(this);
			if (references == null)
				return;
			foreach (IBusinessEntityReferenceInstance instance in references)
			{
				if (instance == null || !instance.Reference.NeedLocalize)
					continue;
				ILocalizer_BL localizer = CreateLocalizer(instance.Reference.RefObjectBlType);
				if (localizer != null)
					localizer.LocalizeObject(this, code);
				BusinessObject refObject = instance.RefObject as BusinessObject;
				if (refObject != null)
					refObject.LocalizeByReferences(code);
			}
		}

		/// <summary>
		/// The business logic of that type name when it localizes objects, else null.
		/// </summary>
		private static ILocalizer_BL CreateLocalizer(string blTypeName)
		{
			if (string.IsNullOrEmpty(blTypeName))
				return null;
			Type blType = Utils.GetType(blTypeName);
			if (blType == null || blType.IsAbstract || !typeof(ILocalizer_BL).IsAssignableFrom(blType))
				return null;
			return (ILocalizer_BL)Activator.CreateInstance(blType);
		}

		/// <summary>
		/// Marks this object and the objects it references as localized (after a saved import) or
		/// not (after a failed one).
		/// </summary>
		public void SetLocalized(bool value)
		{
			if (localized == value)
				return;
			localized = value;
			if (references == null)
				return;
			foreach (IBusinessEntityReferenceInstance instance in references)
			{
				BusinessObject refObject = instance == null ? null : instance.RefObject as BusinessObject;
				if (refObject != null)
					refObject.SetLocalized(value);
			}
		}

		[Browsable(false)]
		public bool IsLocalized
		{
			get { return localized; }
		}

		#region IEditableObject

		public void BeginEdit()
		{
			editSnapshot = new Hashtable();
			foreach (FieldInfo field in GetStateFields())
				editSnapshot[field] = field.GetValue(this);
		}

		public void EndEdit()
		{
			editSnapshot = null;
		}

		public void CancelEdit()
		{
			if (editSnapshot == null)
				return;
			foreach (DictionaryEntry entry in editSnapshot)
				((FieldInfo)entry.Key).SetValue(this, entry.Value);
			editSnapshot = null;
		}

		#endregion

		/// <summary>
		/// The names of the fields changed since BeginEdit; empty when the object is not being
		/// edited.
		/// </summary>
		public ICollection GetUpdatedFields()
		{
			ArrayList result = new ArrayList();
			if (editSnapshot == null)
				return result;
			foreach (DictionaryEntry entry in editSnapshot)
			{
				FieldInfo field = (FieldInfo)entry.Key;
				if (!Equals(field.GetValue(this), entry.Value))
					result.Add(field.Name);
			}
			return result;
		}

		/// <summary>
		/// The data fields of the object's own classes, up to (not including) BusinessObject.
		/// </summary>
		private ArrayList GetStateFields()
		{
			ArrayList fields = new ArrayList();
			for (Type type = GetType(); type != null && type != typeof(BusinessObject); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(InstanceFields))
				{
					if (!field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
						fields.Add(field);
				}
			}
			return fields;
		}
	}
}
