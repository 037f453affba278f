using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Navigator;

using System;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;


namespace ralraRex.Kiz.Processes.EfApiProcess
{
	/// <summary>
	/// Отчётный класс
	/// </summary>
	[Serializable]
	[DataContract]
	public class GTINEfReport
	{
		/// <summary>
		/// Сертификат от Эффективной России.
		/// </summary>
		[DataMember]
		public string certEf { get; set; }

		/// <summary>
		/// Сертификат от внутренний (Клиент).
		/// </summary>
		[DataMember]
		public string certKz { get; set; }

		/// <summary>
		/// Секрет клиента
		/// </summary>
		[DataMember]
		public string secret { get; set; }

		/// <summary>
		/// Идентификатор клиента.
		/// </summary>
		[DataMember]
		public string clientId { get; set; }

		/// <summary>
		/// Хост сервиса Эффективной России.
		/// </summary>
		[DataMember]
		public string host { get; set; }

		/// <summary>
		/// Порт сервиса Эффективной России.
		/// </summary>
		[DataMember]
		public int port { get; set; }

		/// <summary>
		/// Количество станций выбранных строк.
		/// </summary>
		[DataMember]
		public int stateCount { get; set; }

		/// <summary>
		/// Общее количество КМ-ов в запросах
		/// </summary>
		[DataMember]
		public int sgtinCount { get; set; }

		/// <summary>
		/// Обработанных запросов
		/// </summary>
		[DataMember]
		public int documentCount { get; set; }

		/// <summary>
		/// Последняя ошибка
		/// </summary>
		[DataMember]
		public string error { get; set; }

		/// <summary>
		/// Проверяемое количество одновременных запросов
		/// </summary>
		[DataMember]
		public int concurrentRequestsCount { get; set; }

		/// <summary>
		/// Документы в очередях внутренние
		/// </summary>
		[DataMember]
		public string queueInfo { get; set; }
	}

	/// <summary>
	/// Ответ Контроллера
	/// </summary>
	[Serializable]
	[DataContract]
	public class GTINEfApiInfo
	{
		/// <summary>
		/// Метод.
		/// </summary>
		[DataMember]
		public int Operation { get; set; }

		/// <summary>
		/// Исходное состояние.
		/// </summary>
		[DataMember]
		public int StateFrom { get; set; }

		/// <summary>
		/// Результат
		/// </summary>
		[DataMember]
		public int StateTo { get; set; }

		/// <summary>
		/// Код Статуса.
		/// </summary>
		[DataMember]
		public int Status { get; set; }

		/// <summary>
		/// Производитель.
		/// </summary>
		[DataMember]
		public string FactoryName { get; set; }

		/// <summary>
		/// Класс с данными документа.
		/// </summary>
		[DataMember]
		public KizDocument Document { get; set; }

		/// <summary>
		/// Признак успешного выполнения запроса.
		/// </summary>
		[DataMember]
		public bool IsSuccess { get; set; }

		/// <summary>
		/// Ошибки.
		/// </summary>
		[DataMember]
		public string Error { get; set; }

		/// <summary>
		/// Упрощённый текст ошибки.
		/// </summary>
		[DataMember]
		public string ErrorFriendly { get; set; }
	}
}
