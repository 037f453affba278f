using ralraRex.Kiz.Extensions.Navigator;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Processes.EfApiProcess
{
	/// <summary>
	/// Автоматизация работы со всеми типами доукментов.
	/// </summary>
	public class BaseGeneratorTasks : SqlIntervalProcess
	{
		/// <summary>
		/// Runs the procedure named first on a fixed interval; the period setting is in seconds, so
		/// it is multiplied by 1000 for milliseconds, e.g. 30 gives 30000.
		/// </summary>
		public BaseGeneratorTasks()
			: base(
				"USP_KIZ_DOC",
				1000 * GTINUtils.As<int>(Kz<AppConfig.GTINGenerateTasksPeriodSeconds>.As)) { }
	}

	/// <summary>
	/// Автоматическое создание документов оприходования.
	/// </summary>
	public class PostingGeneratorTasks : SqlIntervalProcess
	{
		/// <summary>
		/// Shares the same period setting as the other generators, so changing it retimes all four
		/// jobs together.
		/// </summary>
		public PostingGeneratorTasks()
			: base(
				"USP_KIZ_AUTO_CREATE_POSTING",
				1000 * GTINUtils.As<int>(Kz<AppConfig.GTINGenerateTasksPeriodSeconds>.As)) { }
	}

	/// <summary>
	/// Приостановка и возобновление отгрузки на вводе в оборот кизов.
	/// </summary>
	public class HaltGeneratorTasks : SqlIntervalProcess
	{
		public HaltGeneratorTasks()
			: base(
				"USP_KIZ_DOCUMENT_HALT",
				1000 * GTINUtils.As<int>(Kz<AppConfig.GTINGenerateTasksPeriodSeconds>.As)) { }
	}

	/// <summary>
	/// Чистильщик незавершенных автоматических запросов
	/// </summary>
	public class ErrorCleaner : SqlIntervalProcess
	{
		/// <summary>
		/// Clears unfinished automatic requests on the same interval as the generators that create
		/// them.
		/// </summary>
		public ErrorCleaner()
			: base(
				"USP_KIZ_ERR_CLEAR",
				1000 * GTINUtils.As<int>(Kz<AppConfig.GTINGenerateTasksPeriodSeconds>.As)) { }
	}
}
