using System;

namespace ralraRex.Common
{
	/// <summary>
	/// Used for databinder
	/// </summary>
	public class BindingInfo
	{
		private string _databaseFieldName;
		private string _objectFieldName;
		private Type _databaseFieldType;
		private Type _objectFieldType;
		
		//需要转换的类型可以设定
		public ConvertInfo ConvertInfo;

		/// <summary>
		/// Note the parameter order: the object type comes before the database type, the reverse of
		/// the field names.
		/// </summary>
		public BindingInfo(string databaseFieldName,string objectFieldName,Type objectFieldType,Type databaseFieldType)
		{
			_databaseFieldName=databaseFieldName;
			_objectFieldName=objectFieldName;
			_databaseFieldType = databaseFieldType;
			_objectFieldType = objectFieldType;
		}

		public string DatabaseFieldName
		{
			get{return  _databaseFieldName;}
		}
		public string ObjectFieldName
		{
			get{return  _objectFieldName;}
		}
		public Type DatabaseFieldType	
		{
			get{return _databaseFieldType;}
		}

		public Type ObjectFieldType
		{
			get{return _objectFieldType;}
		}
		/// <summary>
		/// True when the object and database types differ. _objectFieldType must not be null.
		/// </summary>
		public bool NeedConvert
		{
			get
			{
				return !_objectFieldType.Equals(_databaseFieldType);
			}
		}

	}
}
