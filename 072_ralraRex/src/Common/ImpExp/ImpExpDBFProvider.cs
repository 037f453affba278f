using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace ralraRex.Common.ImpExp
{
	/// <summary>
	/// Класс устанавливает функциональность общую для всех источников с dbf-файлами в использованиии драйвера Visual Foxpro.
	/// При помощи драйвера в качестве источника можно использовать dbf-файлы,
	/// при этом они будут выступать как реляционные таблицы,
	/// на которых можно выполнять стандартные SQL-запросы.
	/// </summary>
	/// <typeparam name="T">Класс данных</typeparam>
	public abstract class ImpExpDBFProvider<T> : ImpExpFileProvider where T : new ()
	{
		#region Поля
		private string _ConnectionString = @"Provider=VFPOLEDB.1;Data Source={0}";
		private OleDbConnection _Connection = new OleDbConnection();
		private FileInfo _DBFFileInfo;
		#endregion

		#region Конструкторы
		public ImpExpDBFProvider()
			: base()
		{}

		public ImpExpDBFProvider(FileInfo pDBFFileInfo)
			: this()
		{
			// The property setter also sets the connection string, so the file must be known
			// before a connection is used.
			DBFFileInfo = pDBFFileInfo;
		}

		public ImpExpDBFProvider(string pFileName)
			: this()
		{
			DBFFileInfo = new FileInfo(pFileName);
		}
		#endregion

		#region Методы
		/// <summary>
		/// Общий метод загрузки данных из источника.
		/// </summary>
		/// <returns>Список объектов типа T</returns>
		protected virtual IList<T> LoadDataFromFile()
		{
			// Opens its own connection, not the Connection property, and disposes it on exit.
			using (OleDbConnection cn = new OleDbConnection(ConnectionString))
			{
				try
				{
					cn.Open();
				}
				catch (Exception e)
				{
					throw new Exception("Не удалось установить соединение с файлом импорта.\r\nВозможно файл импорта повреждён или не является файлом импорта доп. инф. по товару!\r\nОперация отменена.", e);
				}
				OleDbCommand cm = cn.CreateCommand();
				
				cm.CommandText = GetLoadDataQueryString();
				OleDbDataAdapter da = new OleDbDataAdapter(cm);
				DataSet ds = new DataSet();
				
				try
				{
					da.Fill(ds);
					IList<T> res = GetListFromDS(ds);
					return res;
				}
				catch (Exception e)
				{
					throw new Exception("Не удалось получить необходимые данные из файла импорта.\r\nВозможно файл импорта повреждён или не является файлом импорта доп. инф. по товару!\r\nОперация отменена.", e);
				}
			}
		}
		
		/// <summary>
		/// Метод возвращает SQL-строку для получения данных из источника
		/// </summary>
		/// <returns></returns>
		protected abstract string GetLoadDataQueryString();

		/// <summary>
		/// Метод формирования списка объектов типа T
		/// </summary>
		/// <param name="pDS"></param>
		/// <returns></returns>
		protected abstract IList<T> GetListFromDS(DataSet pDS);

		/// <summary>
		/// Метод запуска процесса импорта данных
		/// </summary>
		public abstract void RunImport();
		#endregion

		#region Свойства
		/// <summary>
		/// Строка соединения с источником
		/// </summary>
		public override string ConnectionString
		{
			get
			{
				if (_DBFFileInfo == null)
				{
					throw new Exception("Невозможно подготовить строку соединения. Отсутствует информация о файле dbf!");
				}
				// The Visual FoxPro provider's data source is the folder, so every DBF in that
				// directory becomes a table; the query must name the file as its table.
				return string.Format(_ConnectionString, _DBFFileInfo.DirectoryName);
			}
		}

		/// <summary>
		/// Свойство Connection реализуемое для источников с dbf-файлами.
		/// При помощи драйвера в качестве источника можно использовать dbf-файлы,
		/// при этом они будут выступать как реляционные таблицы,
		/// на которых можно выполнять стандартные SQL-запросы.
		/// В Connection можно только установить соединение типа OleDbConnection
		/// </summary>
		protected sealed override IDbConnection Connection
		{
			get
			{
				return _Connection;
			}
			set
			{
				// Only exact OleDbConnection instances are accepted, and subclasses are rejected.
				// A null value throws NullReferenceException.
				if (value.GetType() == typeof(OleDbConnection))
				{
					_Connection = (OleDbConnection)value;
					
					if (_DBFFileInfo != null)
					{
						_Connection.ConnectionString = ConnectionString;
					}
				}
				else
				{
					throw new Exception("Поддерживается только соединения типа OleDbConnection!");
				}
			}
		}
		
		/// <summary>
		/// Источник данных - файл dbf
		/// </summary>
		protected FileInfo DBFFileInfo
		{
			get
			{
				return _DBFFileInfo;
			}
			// Setting null throws from ConnectionString.
			set
			{
				_DBFFileInfo = value;
				_Connection.ConnectionString = ConnectionString;
			}
		}
		#endregion
	}
}
