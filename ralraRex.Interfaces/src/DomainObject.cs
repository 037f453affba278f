using System;
using System.Globalization;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Base of every object the data layer stores and the business logic hands over: it knows its
	/// key property and its id, and copies itself.
	/// </summary>
	[Serializable]
	public abstract class DomainObject : ICloneable
	{
		/// <summary>
		/// Name of the key property; by default "ID_" and the class name in capitals (GOODS gives
		/// ID_GOODS).
		/// </summary>
		public virtual string PrimaryKey
		{
			get { return "ID_" + GetType().Name.ToUpper(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The property that holds the object's id; the key property unless a class says otherwise.
		/// </summary>
		protected virtual string IdPropertyName
		{
			get { return PrimaryKey; }
		}

		/// <summary>
		/// The id, read from and written to the IdPropertyName property. 0 when the object has no
		/// such property or it holds no number.
		/// </summary>
		public virtual long ObjectId
		{
			get
			{
				object value = PropertyAccessHelperFactory.Create(GetType()).GetValue(this, IdPropertyName);
				if (value == null || value is DBNull)
					return 0;
				try
				{
					return Convert.ToInt64(value, CultureInfo.InvariantCulture);
				}
				catch (FormatException)
				{
					return 0;
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
			set
			{
				IPropertyAccessHelper helper = PropertyAccessHelperFactory.Create(GetType());
				System.ComponentModel.PropertyDescriptor descriptor = helper.GetPropertyDescriptor(IdPropertyName);
				if (descriptor == null || descriptor.IsReadOnly)
					throw new InvalidOperationException("У объекта " + GetType().Name + " нет изменяемого свойства " + IdPropertyName);
				descriptor.SetValue(this, Convert.ChangeType(value, descriptor.PropertyType, CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// A shallow copy: lists and referenced objects are shared with the original.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Creates an object of the given type with the constructor that takes these arguments (a
		/// DataRow or a data reader, for the loaders).
		/// </summary>
		public static object CreateNew(Type type, object[] args)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			return Activator.CreateInstance(type, args);
		}
	}
}
