using System;
using ralraRex.UpdateServer.Common;
using System.Xml;

namespace ralraRex.UpdateServer.Tasks.UpdateInvoiceOutStatus
{
	/// <summary>
	/// Настройки для задачи обновления статуса выгруженных расходных накладных
	/// </summary>
	[Serializable]
	public class UpdateInvoiceOutStatusTaskSettings : BaseTaskSettings, ITaskSettings
	{
		/// <summary>
		/// Создает экземпляр задачи
		/// </summary>
		/// <returns>Экземпляр задачи</returns>
		public ITask CreateTask()
		{
			// Each call returns a new, separate task instance.
			return new UpdateInvoiceOutStatusTask();
		}

		/// <summary>
		/// Описание задачи
		/// </summary>
		public string Description
		{
			get
			{
				return "Обновление статуса выгруженных расходных накладных";
			}
		}

		/// <summary>
		/// Отображаемое имя задачи
		/// </summary>
		public string DisplayName
		{
			get
			{
				return "Обновление статуса выгруженных расходных накладных";
			}
		}

		/// <summary>
		/// Возвращает настройщик задачи
		/// </summary>
		public ITaskSettingsEditor Editor
		{
			// Null means the task has no settings editor.
			get { return null; }
		}

		/// <summary>
		/// Загрузка настроек задачи из XML файла
		/// </summary>
		/// <param name="root">Корневой узел</param>
		public void ReadXml(XmlNode root)
		{
		}

		/// <summary>
		/// Требуется ли сохранение настроек задачи
		/// </summary>
		public bool TaskSettingsNeedSave
		{
			get
			{
				// The task keeps no settings, so nothing is saved and ReadXml and WriteXml stay
				// empty.
				return false;
			}
		}

		/// <summary>
		/// Сохранение настроек задачи в XML файл
		/// </summary>
		/// <param name="root">Корневой узел, в который следует записывать данные</param>
		public void WriteXml(XmlNode root)
		{
		}
	}
}
