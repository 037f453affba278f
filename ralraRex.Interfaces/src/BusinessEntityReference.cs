using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Describes how objects of a type point to another business entity: the referencing property
	/// (e.g. ID_GOODS), the business logic that holds the referenced objects, the code field that
	/// identifies a referenced object across databases (e.g. MNEMOCODE) and the referenced object's
	/// id property. Configured in ReferenceManagerConfig.xml.
	/// </summary>
	[Serializable]
	public class BusinessEntityReference
	{
		private readonly string propertyName;
		private readonly string objectType;
		private readonly string refObjectBlType;
		private readonly bool needResolve;
		private readonly string codeFieldName;
		private readonly bool needLoad;
		private readonly string refIdPropertyName;
		private bool needLocalize = true;

		public BusinessEntityReference(string propertyName, string objectType, string refObjectBlType, bool needResolve,
			string codeFieldName, bool needLoad, string refIdPropertyName)
		{
			this.propertyName = propertyName;
			this.objectType = objectType;
			this.refObjectBlType = refObjectBlType;
			this.needResolve = needResolve;
			this.codeFieldName = codeFieldName;
			this.needLoad = needLoad;
			this.refIdPropertyName = refIdPropertyName;
		}

		/// <summary>The referencing property of the object, e.g. ID_GOODS.</summary>
		public string PropertyName
		{
			get { return propertyName; }
		}

		/// <summary>Type name of the referenced object.</summary>
		public string ObjectType
		{
			get { return objectType; }
		}

		/// <summary>Type name of the business logic of the referenced objects.</summary>
		public string RefObjectBlType
		{
			get { return refObjectBlType; }
		}

		/// <summary>Whether the reference is resolved by code when an object comes from elsewhere.</summary>
		public bool NeedResolve
		{
			get { return needResolve; }
		}

		/// <summary>The field that identifies the referenced object across databases.</summary>
		public string CodeFieldName
		{
			get { return codeFieldName; }
		}

		/// <summary>Whether the referenced object is loaded (joined) with the object.</summary>
		public bool NeedLoad
		{
			get { return needLoad; }
		}

		/// <summary>The id property of the referenced object.</summary>
		public string RefIdPropertyName
		{
			get { return refIdPropertyName; }
		}

		/// <summary>Whether the referencing property takes the referenced object's local id.</summary>
		public bool NeedLocalize
		{
			get { return needLocalize; }
			set { needLocalize = value; }
		}

		/// <summary>
		/// The value of the code field of a referenced object (null when it has none).
		/// </summary>
		public object GetRefIdentifyValue(object refObject)
		{
			if (refObject == null || string.IsNullOrEmpty(codeFieldName))
				return null;
			return PropertyAccessHelperFactory.Create(refObject.GetType()).GetValue(refObject, codeFieldName);
		}

		/// <summary>
		/// The id of a referenced object, read from its RefIdPropertyName property.
		/// </summary>
		public object GetRefIdValue(object refObject)
		{
			if (refObject == null || string.IsNullOrEmpty(refIdPropertyName))
				return null;
			return PropertyAccessHelperFactory.Create(refObject.GetType()).GetValue(refObject, refIdPropertyName);
		}

		public override bool Equals(object obj)
		{
			BusinessEntityReference other = obj as BusinessEntityReference;
			return other != null
				&& propertyName == other.propertyName
				&& objectType == other.objectType
				&& refObjectBlType == other.refObjectBlType
				&& needResolve == other.needResolve
				&& codeFieldName == other.codeFieldName
				&& needLoad == other.needLoad
				&& refIdPropertyName == other.refIdPropertyName;
		}

		public override int GetHashCode()
		{
			return (propertyName + "|" + refObjectBlType + "|" + codeFieldName).GetHashCode();
		}

		public override string ToString()
		{
			return propertyName + " -> " + refObjectBlType;
		}
	}
}
