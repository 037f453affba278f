using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// One object's reference: which reference it is and the referenced object.
	/// </summary>
	[Serializable]
	public class BusinessEntityReferenceInstance : IBusinessEntityReferenceInstance
	{
		private readonly BusinessEntityReference reference;
		private object refObject;

		public BusinessEntityReferenceInstance(BusinessEntityReference reference)
		{
			if (reference == null)
				throw new ArgumentNullException("reference");
			this.reference = reference;
		}

		public BusinessEntityReference Reference
		{
			get { return reference; }
		}

		public object RefObject
		{
			get { return refObject; }
			set { refObject = value; }
		}
	}
}
