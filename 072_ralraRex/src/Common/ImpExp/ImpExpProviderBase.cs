using System;
using System.Data;

namespace ralraRex.Common.ImpExp
{
	/// <summary>
	/// Класс осн. Destination, Source импорта/экспорта. Описывает интерфейс, общий для всех классов Destination, Source
	/// </summary>
	public abstract class ImpExpProviderBase
	{
		#region Поля
		private EImpExpTypeProvider _Type;
		#endregion

		#region Конструкторы
		protected ImpExpProviderBase()
		{
		}
		#endregion

		#region Методы		
		/// <summary>
		/// Строка соединения источника/назначения
		/// </summary>
		public abstract string ConnectionString { get; }
		
		/// <summary>
		/// Соединение источника/назначения
		/// </summary>
		protected abstract IDbConnection Connection { get; set; }		
		#endregion

		#region Свойства
		/// <summary>
		/// Тип класса. Определяет функциональность (источник, назначение)
		/// </summary>
		public EImpExpTypeProvider Type
		{
			get
			{
				return _Type;
			}
			protected set
			{
				_Type = value;
			}
		}
		#endregion
	}	
}
