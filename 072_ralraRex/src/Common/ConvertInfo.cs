/*
 * Holds how one field is converted between the database and an object: the field name, a static
 * method used for the database-to-object direction and an optional FieldGetter for the way back.
 * Instances are plain holders; the properties only return what the constructor received.
 */
using System.Reflection;

using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Summary description for ConvertInfo.
	/// </summary>
	public class ConvertInfo
	{
		private string fieldName;
		//用于转换从数据库到Info的静态方法
		private MethodInfo staticConvertMethod;
		//用于转换的共有静态方法
		private FieldGetter staticBackConvertMethod;

		public string FieldName
		{
			get{return  fieldName;}
		}

		public MethodInfo StaticConvertMethod
		{
			get{return  staticConvertMethod;}
		}

		public FieldGetter StaticBackConvertMethod
		{
			get{return staticBackConvertMethod;}
		}

		public ConvertInfo(string fieldName,MethodInfo staticConvertMethod,FieldGetter staticBackConvertMethod)
		{
			this.fieldName=fieldName;			
			this.staticConvertMethod=staticConvertMethod;
			this.staticBackConvertMethod=staticBackConvertMethod;
		}

		/// <summary>
		/// For fields that are converted in one direction only; the back-conversion stays null.
		/// </summary>
		public ConvertInfo(string fieldName,MethodInfo staticConvertMethod):
			this(fieldName,staticConvertMethod,null)
		{
			
		}
	}
}
