/*
 * Exposes a single process-wide wrapper around the NLog logger named RetailRecipeLogger, created
 * on first access to Instance. Where the messages end up depends on the NLog configuration.
 */
using System;
using NLog;

namespace ralraRex.RecipeAPI.Common
{
	/// <summary>
	/// Логгер РЯ
	/// </summary>
	public class RetailRecipeLogger
	{
		public const string LoggerName = "RetailRecipeLogger";
		/// <summary>
		/// Lazy's default mode is thread-safe, so concurrent first calls still create only one
		/// instance.
		/// </summary>
		private static readonly Lazy<RetailRecipeLogger> Lazy = new Lazy<RetailRecipeLogger>(() => new RetailRecipeLogger());
		protected RetailRecipeLogger()
		{
			Logger = LogManager.GetLogger(LoggerName);
		}
		
		public static RetailRecipeLogger Instance { get { return Lazy.Value; } }

		#region Свойства
		/// <summary>
		/// Экземпляр логгера
		/// </summary>
		public Logger Logger { get; protected set; }
		#endregion

		#region Методы
		public void Error(Exception exception)
		{
			// The exception's own message becomes the log text, so passing a null exception throws
			// here.
			Logger.Error(exception, exception.Message);
		}

		public void Error(string message)
		{
			Logger.Error(message);
		}

		public void Error(string message, Exception exception)
		{
			Logger.Error(exception, message);
		}

		public void Info(string message)
		{
			Logger.Log(LogLevel.Info, message);
		}

		public void Debug(string message)
		{
			Logger.Debug(message);
		}

		public void Trace(string message)
		{
			Logger.Trace(message);
		}
		#endregion
	}
}
