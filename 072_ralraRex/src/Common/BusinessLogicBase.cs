using System;
using System.Collections;
using System.ComponentModel;
using ralraRex.Common.ContextBound;
using ralraRex.Common.Params;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Base of a business logic that stores its objects through one data access layer (mainDALC):
	/// lists, loads, inserts, updates and deletes go to it, and the references of the objects are
	/// loaded and resolved through the business logic of the referenced objects.
	/// </summary>
	public abstract class BusinessLogicBase : ContextBoundServerPluginBase
	{
		/// <summary>
		/// The data access layer of the business logic's own objects.
		/// </summary>
		public abstract DALCBase mainDALC { get; }

		public override IList GetList(IParamSet Params)
		{
			return GetList(Params, true);
		}

		/// <summary>
		/// With lazyLoad false the details (lines) of each object are loaded too.
		/// </summary>
		public virtual IList GetList(IParamSet Params, bool lazyLoad)
		{
			return mainDALC.LoadUniversal(Params, lazyLoad);
		}

		/// <summary>
		/// An empty list of the kind the business logic's lists are (to fill with its objects).
		/// </summary>
		public virtual IList GetEmptyList()
		{
			return mainDALC.EmptyList;
		}

		public override object GetObject(IParamSet Params, bool lazyLoad)
		{
			return mainDALC.GetObject(Params, lazyLoad);
		}

		public override DomainObject Insert(DomainObject obj)
		{
			return mainDALC.Insert(obj);
		}

		public override void Update(DomainObject obj)
		{
			mainDALC.Update(obj);
		}

		public virtual void Delete(DomainObject obj)
		{
			mainDALC.Delete(obj);
		}

		public override void Delete(long id)
		{
			mainDALC.Delete(id.ToString());
		}

		public virtual void Delete(string id)
		{
			mainDALC.Delete(id);
		}

		public virtual void Delete(IParamSet Params)
		{
			mainDALC.Delete(Params);
		}

		/// <summary>
		/// Adds to the object's references those of its configured references that point to this
		/// business logic's objects and are not loaded with it (NeedLoad off): the referenced object
		/// is read by the id the object holds.
		/// </summary>
		public void LoadUntypedRefs(BusinessObject businessObject)
		{
			if (businessObject == null)
				return;
			string blTypeName = GetType().FullName;
			ArrayList instances = new ArrayList();
			if (businessObject.References != null)
				instances.AddRange(businessObject.References);
			IPropertyAccessHelper helper = PropertyAccessHelperFactory.Create(businessObject.GetType());
			foreach (BusinessEntityReference reference in ReferenceManager.Instance[businessObject.GetType()])
			{
				if (reference.NeedLoad || reference.RefObjectBlType != blTypeName || HasReference(instances, reference))
					continue;
				object id = helper.GetValue(businessObject, reference.PropertyName);
				if (id.ValueIsNull() || Equals(id, 0L))
					continue;
				object refObject = GetObject(new ParamSet(mainDALC.KeyIdName, id), true);
				if (refObject == null)
					continue;
				BusinessEntityReferenceInstance instance = new BusinessEntityReferenceInstance(reference);
				instance.RefObject = refObject;
				instances.Add(instance);
			}
			businessObject.References = (IBusinessEntityReferenceInstance[])instances.ToArray(typeof(IBusinessEntityReferenceInstance));
		}

		private static bool HasReference(IList instances, BusinessEntityReference reference)
		{
			foreach (IBusinessEntityReferenceInstance instance in instances)
			{
				if (instance != null && reference.Equals(instance.Reference))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Points the references of an object that came from another database at the local objects:
		/// each reference to resolve finds the local object by the code of the referenced object
		/// (e.g. its MNEMOCODE) and puts that object's id into the referencing property. A
		/// referenced object missing here stops the import of the object.
		/// </summary>
		public void ResolveUntypedRefs(BusinessObject businessObject)
		{
			if (businessObject == null || businessObject.References == null)
				return;
			PropertyDescriptorCollection properties = PropertyAccessHelperFactory.Create(businessObject.GetType()).GetPropertyDescriptors();
			foreach (IBusinessEntityReferenceInstance instance in businessObject.References)
			{
				if (instance == null || instance.RefObject == null || !instance.Reference.NeedResolve)
					continue;
				BusinessEntityReference reference = instance.Reference;
				object code = reference.GetRefIdentifyValue(instance.RefObject);
				if (code.ValueIsNull())
					continue;
				BusinessLogicBase refBL = BLProvider.Instance.GetBL(reference.RefObjectBlType) as BusinessLogicBase;
				if (refBL == null)
					throw new Exception("Бизнес-логика " + reference.RefObjectBlType + " не является BusinessLogicBase");
				object localObject = refBL.GetObject(new ParamSet(reference.CodeFieldName, code), true);
				if (localObject == null)
					throw new Exception(string.Format("Не найден объект {0} с {1} = {2}", reference.RefObjectBlType, reference.CodeFieldName, code));
				object localId = reference.GetRefIdValue(localObject);
				if (localId == null)
					localId = refBL.mainDALC.GetIdValue(localObject);
				instance.RefObject = localObject;
				PropertyDescriptor property = properties.Find(reference.PropertyName, false);
				if (property != null && !property.IsReadOnly && localId != null)
					property.SetValue(businessObject, Convert.ChangeType(localId, property.PropertyType));
			}
		}
	}
}
