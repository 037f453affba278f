using System;
using System.Collections;
using System.Collections.Generic;

namespace ralraRex.GoodsDefect.BaseClasses
{
	/// <summary>
	/// Base for loaders that turn rows from an IDataSourceAccessor into business objects. The
	/// accessor is created in the constructor through a virtual call, so a subclass override runs
	/// before that subclass's own constructor body.
	/// </summary>
	public abstract class ObjectLoader
	{
		private IDataSourceAccessor accessor;

		public ObjectLoader()
		{
			accessor = InitDataSourceAccessor();
		}


		public IDataSourceAccessor Accessor
		{
			get
			{
				return accessor;
			}
		}

		/// <summary>
		/// Название обработчика
		/// </summary>
		public abstract string Name { get; }
		/// <summary>
		/// Описание обработчика
		/// </summary>
		public abstract string Description { get; }
		/// <summary>
		/// Получение списка объектов из заданного источника
		/// </summary>
		/// <param name="uri">Уникальный идентификатор источника данных</param>
		/// <returns>Коллекция объектов</returns>
		public virtual ArrayList GetList(string uri)
		{
			// GetFields loads the source first; the enumerator taken next belongs to that loaded
			// data and is not reset here.
			List<string> fieldNames = Accessor.GetFields(uri);

			// If the source could not be loaded, the accessor may return a null enumerator and
			// MoveNext then throws.
			IEnumerator enumerator = accessor.GetRowEnumerator(uri);

		    ArrayList collection = new ArrayList();
			while (enumerator.MoveNext())
			{
				object newObject = CreateObject();
				foreach (string fieldName in fieldNames)
				{
					object columnObj = accessor.GetValue(enumerator.Current, fieldName);
					InitField(newObject, fieldName, columnObj);
				}
				// Subclasses can reject objects, for example duplicates already in the collection,
				// which is why the list is passed in.
				if (!CancelAddObject(collection, newObject))
					collection.Add(newObject);
			}

			return collection;
		}

		/// <summary>
		/// проверка объекта перед добавлением в коллекцию
		/// </summary>
		/// <param name="list"></param>
		/// <param name="obj"></param>
		/// <returns>истина, если необходимо отменить добавление</returns>
		public abstract bool CancelAddObject(ArrayList list, object obj);

		/// <summary>
		/// Создание нового бизнес-объекта
		/// </summary>
		public abstract object CreateObject();

		public override bool Equals(object obj)
		{
			if (obj is ObjectLoader)
			{
				ObjectLoader ol = (ObjectLoader)obj;
				// Two loaders are equal when they are of the same concrete type, whatever their
				// state; GetHashCode is not overridden to match this.
				bool ok = (ol.GetType().AssemblyQualifiedName == this.GetType().AssemblyQualifiedName);
				return ok;
			}
            
			return base.Equals(obj);
		}

        public override string ToString()
        {
            return Name;
        }

		/// <summary>
		/// Параметры объекта, загружаемого из списка
		/// </summary>
		public abstract DataMapper Mapper { get; }

		public abstract void InitField(object obj, string fieldName, object fieldValue);

		public abstract IDataSourceAccessor InitDataSourceAccessor();
	}
}
