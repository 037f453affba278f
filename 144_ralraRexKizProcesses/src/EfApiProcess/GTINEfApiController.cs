/*
 * Receives marking-document requests over Web API and runs them as tasks whose types are named in
 * the request. StartRequestAsync and StartRequest both decode the task type name and resolve the
 * factory type from info.FactoryName. Each builds the factory from info and the task from the
 * document plus that factory. Each then writes success or error back into the same info object and
 * normalizes its document before returning it. StartRequestAsync runs the task itself, while
 * StartRequest queues it to GTINProcessor and polls until it terminates. Other actions invoke a
 * method by reflection, report cache and queue state, export the certificate and dispatch
 * commands.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.ServiceModel.Channels;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.DataProcesses;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.QeueProcesses;

namespace ralraRex.Kiz.Processes.EfApiProcess
{
	using System.Web.Http.Description;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Threading.Tasks;
	using System.Web.Http;

	/// <summary>
	/// Обработчик запросов по маркировке.
	/// </summary>
	public class GTINEfApiController : ApiController
	{
		#region Поля

		/// <summary>
		/// Длина очереди.
		/// </summary>
		private static int _turnLength;

		#endregion

		/// <summary>
		/// Вызвать любой метод любого объекта, чей класс содержится в этой 
		/// сборке, с параметром Guid.
		/// </summary>
		/// <param name="className">Полный путь к классу.</param>
		/// <param name="methodName">Имя вызываемого метода.</param>
		/// <param name="id">Параметр метода.</param>
		/// <returns></returns>
		[HttpGet]
		public object StartCustomRequest(string className, string methodName, Guid id)
		{
			// Splits a method name of the form "Name<TypeArg>" into group 1 (the plain name) and
			// group 2 (the type argument text); for example "Load<A.B>" gives "Load" and "A.B".
			var genericMethodRegex = new Regex(@"^([a-zA-Z0-9\._]+)<([a-zA-Z0-9\._\,\s]+)>$");


			// Type.GetType with a name that has no assembly part searches only the calling
			// assembly and mscorlib; the assembly check then keeps only types from this
			// controller's own assembly.
			var targetType = Type.GetType(className);
			if (targetType == null || targetType.Assembly != typeof(GTINEfApiController).Assembly)
			{
				throw Kz.Guard.Raise("Не найден тип \"{0}\"", className);
			}
			// The target type needs a public parameterless constructor; otherwise Activator throws
			// and the exception leaves this action unhandled.
			var targetObject = Activator.CreateInstance(targetType);
			var hasGenericMethodName = String.Empty;

			var match = genericMethodRegex.Match(methodName);

			if (match.Groups.Count == 3)
			{
				methodName = match.Groups[1].ToString();
				hasGenericMethodName = match.Groups[2].ToString();
			}

			// GetMethod returns null when no public instance method has this name and throws when
			// the name is overloaded. The method must accept exactly one argument, because Invoke
			// below passes only id.
			var calleeMethod = targetType.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);

			if (!String.IsNullOrEmpty(hasGenericMethodName))
			{
				// The type argument may come from this assembly or from the assembly that holds
				// Kz, and from no other.
				var targetParamType = Type.GetType(hasGenericMethodName);
				//...Параметр типа - только из этой сборки или из сборки маркировки (ralraRex.Kiz.Extensions).
				if (targetParamType == null
					|| (targetParamType.Assembly != typeof(GTINEfApiController).Assembly && targetParamType.Assembly != typeof(Kz).Assembly))
				{
					throw Kz.Guard.Raise("Не найден тип \"{0}\"", hasGenericMethodName);
				}
				// MakeGenericMethod throws unless the found method is a generic definition with
				// exactly one type parameter.
				calleeMethod = calleeMethod.MakeGenericMethod(targetParamType);
			}

			var result = calleeMethod.Invoke(targetObject, new object[] { id });
			if (result is Task)
			{
				var task = (Task)result;
				// Blocks the request thread until the task completes; a fault in the task surfaces
				// here as an AggregateException.
				task.Wait();

				// Result is read by reflection because the T of a returned Task<T> is not known at
				// compile time.
				var resultPropertyInfo = result.GetType().GetProperty("Result");
				if (resultPropertyInfo != null)
				{
					result = resultPropertyInfo.GetValue(task, null);
				}
				else
				{
					//...Ничего не делаем.
				}
			}
			else
			{
				//...Ничего не делаем.
			}

			return result;
		}


		/// <summary>
		/// Обработать запрос.
		/// </summary>
		[HttpPost]
		public async Task<GTINEfApiInfo> StartRequestAsync(string name, GTINEfApiInfo info)
		{
			// The same id appears in the incoming-request log and in the completion log in
			// finally, so the two entries can be paired.
			var id = Guid.NewGuid();
			var sw = Stopwatch.StartNew();
			// Tracing happens before the increment, so the queue length it logs does not count
			// this request.
			TraceRequest(info, id);

			try
			{
				try
				{
					
					// The static counter is shared by all requests. It is paired with the
					// Decrement in finally, so every exit path, including exceptions, restores it.
					System.Threading.Interlocked.Increment(ref _turnLength);
					// For these two refusal operations this method only logs and goes on
					// processing; StartRequest rejects the same case with an exception.
					if ((info.FactoryName.EndsWith("GTINRefusalInvoiceNotificationFactory") 
						 && info.Operation == Operation.GTIN_REFUSAL_INVOICE_NOTIFICATION)
						|| (info.FactoryName.EndsWith("GTINRefusalInvoiceOutNotificationFactory")
						 && info.Operation == Operation.GTIN_REFUSAL_INVOICE_OUT_NOTIFICATION))
					{
						Kz.Log.Trace(
							"Контрагент CONTRACTOR.KIZ_CLIENT_ID='{0}' не обновлен и присылыает некорректные запросы.",
							info.Document.SubjectId);
					}
					else
					{
						//...В осатальных случаях ничего не делаем.
					}

					// name carries a full type name as base64 of its UTF-8 bytes; malformed base64
					// throws FormatException, which the catch below turns into an error in info.
					var fullTypeName = Encoding.UTF8.GetString(Convert.FromBase64String(name));
					var taskType = Kz.Ext.ResolveType(fullTypeName);

					if (taskType == null)
					{
						throw Kz.Guard.Raise("Не найден тип \"{0}\"", fullTypeName);
					}
					else
					{
						//...Все нормально.
					}

					var factoryType = Kz.Ext.ResolveType(info.FactoryName);
					if (factoryType == null)
					{
						throw Kz.Guard.Raise("Не найден тип \"{0}\"", info.FactoryName);
					}
					else
					{
						//...Все нормально.
					}

					// The factory constructor receives info. The "as" cast turns a type that does
					// not implement IGTINFactory into null, and the check below reports it.
					var factory = Activator.CreateInstance(factoryType, info) 
						as IGTINFactory;
					if (factory == null)
					{
						throw Kz.Guard.Raise("Тип \"{0}\" не реализует интерфейс \"{1}\"",
							info.FactoryName,
							typeof (IGTINFactory).Name);
					}
					else
					{
						//...Все нормально.
					}

					// Task types must have a constructor taking (document, factory) and derive
					// from GTINTask.
					var task = Activator.CreateInstance(taskType, info.Document, factory) as GTINTask;
					if (task == null)
					{
						throw Kz.Guard.Raise("Тип \"{0}\" не является подтипом \"{1}\"",
							fullTypeName,
							typeof (GTINTask).Name);
					}
					else
					{
						//...Все нормально.
					}

					// Tasks implementing IGTINTaskAsync are awaited; all others run synchronously
					// on the request thread.
					var aSyncTask = task as IGTINTaskAsync;
					if (aSyncTask != null)
					{
						await aSyncTask.ExecuteAsync();
					}
					else
					{
						task.Execute();
					}
					
					info.IsSuccess = task.IsSuccess;
					info.Document.Normalize();
					return info;
				}
				catch (Exception ex)
				{
					Kz.Log.Trace(ex.ToString());
					// Non-GTINException errors are wrapped, so ErrorFriendly and Description can
					// be read for any failure.
					var guardException = ex as GTINException ?? new GTINException(ex);
					info.ErrorFriendly = guardException.ErrorFriendly;
					info.Error = guardException.Description;
					// The document is normalized on the error path as well as on success, so
					// callers always get it in the same shape.
					info.Document.Normalize();
					return info;
				}
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref _turnLength);
				sw.Stop();


				Kz.Log.Trace(
					"Запрос выполнен [{1}ms] id={0}, docType={2}, {5}=>{6}, shipperId={7}, receiverId={8}, reqId={4}",
					id,
					sw.ElapsedMilliseconds,
					info.Document.DocumentType,
					info.Document.DocumentOutId.ToStringEx(), 
					info.Document.RequestId.ToStringEx(), 
					info.StateFrom, 
					info.StateTo, 
					info.Document.ShipperId, 
					info.Document.ReceiverId);
			}
		}

		/// <summary>
		/// Обработать запрос.
		/// </summary>
		[HttpPost]
		public async Task<GTINEfApiInfo> StartRequest(string name, GTINEfApiInfo info)
		{
			try
			{
				// Kz.Async.Run receives an async lambda, so its result wraps the lambda's own
				// task. The first await yields that inner task and the second yields info.
				return await await Kz.Async.Run(
					async () =>
					{
						//...Обработаем запрос, в котором организация изменила ИНН, но не обновила его
						//...в программе ЭФ, что приводит к ошибочным запросам.
						if ((info.FactoryName.EndsWith("GTINRefusalInvoiceNotificationFactory")
						     && info.Operation == Operation.GTIN_REFUSAL_INVOICE_NOTIFICATION)
						    || (info.FactoryName.EndsWith("GTINRefusalInvoiceOutNotificationFactory")
						        && info.Operation == Operation.GTIN_REFUSAL_INVOICE_OUT_NOTIFICATION))
						{
							// The throw is caught by the outer catch and returned to the caller as
							// an error in info, not as an HTTP fault.
							throw
								Kz.Guard.Raise("Контрагент CONTRACTOR.KIZ_CLIENT_ID='{0}'" +
								               " не обновлен и присылыает некорректные запросы.", info.Document.SubjectId);
						}
						else
						{
							//...Обработка в других случаях.
						}

						var fullTypeName = Encoding.UTF8.GetString(Convert.FromBase64String(name));
						var taskType = Kz.Ext.ResolveType(fullTypeName);

						if (taskType == null)
						{
							throw Kz.Guard.Raise("Не найден тип \"{0}\"", fullTypeName);
						}
						else
						{
							//...Все нормально.
						}

						var factoryType = Kz.Ext.ResolveType(info.FactoryName);
						if (factoryType == null)
						{
							throw Kz.Guard.Raise("Не найден тип \"{0}\"", info.FactoryName);
						}
						else
						{
							//...Все нормально.
						}

						var factory = Activator.CreateInstance(factoryType, info) as IGTINFactory;
						if (factory == null)
						{
							throw Kz.Guard.Raise("Тип \"{0}\" не реализует интерфейс \"{1}\"",
								info.FactoryName,
								typeof (IGTINFactory).Name);
						}
						else
						{
							//...Все нормально.
						}

						var task = Activator.CreateInstance(taskType, info.Document, factory) as GTINTask;
						if (task == null)
						{
							throw Kz.Guard.Raise("Тип \"{0}\" не является подтипом \"{1}\"",
								fullTypeName,
								typeof (GTINTask).Name);
						}
						else
						{
							//...Все нормально.
						}

						// Only GTINProcessor executes the task; this method merely waits for its
						// outcome.
						GTINProcessor.AddTask(task);
						// Polls IsTerminated every 333 ms and holds a thread while waiting; the
						// loop has no exit other than termination.
						while (true)
						{
							if (task.IsTerminated)
							{
								break;
							}
							System.Threading.Thread.Sleep(333);
						}

						info.IsSuccess = task.IsSuccess;
						info.Document.Normalize();
						return info;
					}
				);
			}
			catch (Exception ex)
			{
				Kz.Log.Trace(ex.ToString());
				var guardException = ex as GTINException ?? new GTINException(ex);
				info.ErrorFriendly = guardException.ErrorFriendly;
				info.Error = guardException.Description;
				info.Document.Normalize();
				return info;
			}
		}

		/// <summary>
		/// Вывести лог в адресное пространство 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="incomeRequestId"></param>
		private void TraceRequest(GTINEfApiInfo info, Guid incomeRequestId)
		{
			var docNumber = string.Empty;
			try
			{
				// Only the first item's DOCUMENT_OUT_ID is logged; docNumber stays empty when
				// there are no items or the id is empty.
				if (info.Document.Items.Any())
				{
					var s = info.Document.Items.First().DOCUMENT_OUT_ID.ToStringEx();
					if (!string.IsNullOrEmpty(s))
					{
						docNumber = string.Format("docId={0}", s);
					}
				}

				var ip = this.GetClientIp();
				Kz.Log.Trace(
					"Входящий запрос({6}:ip={9}) id={0}, docType={1}, {4}=>{5}, shipperId={7}, receiverId={8} reqId={3}, {2}",
					incomeRequestId,
					info.Document.DocumentType, docNumber,
					info.Document.RequestId.ToStringEx(), info.StateFrom, info.StateTo, _turnLength,
					info.Document.ShipperId, info.Document.ReceiverId, ip);
			}
			catch (Exception ex)
			{
				// Logging failures are swallowed, so tracing cannot abort the request.
				Kz.Log.Error(ex);
			}
		}

		/// <summary>
		/// Получить IP-адрес клиента.
		/// </summary>
		private string GetClientIp()
		{
			try
			{
				var request = Request;
				// Tries the ASP.NET host context first, then the WCF remote endpoint property,
				// then HttpContext.Current; the first source found wins, and null means none
				// applied.
				if (request.Properties.ContainsKey("MS_HttpContext"))
				{
					return ((HttpContextWrapper)request.Properties["MS_HttpContext"]).Request.UserHostAddress;
				}

				if (request.Properties.ContainsKey(RemoteEndpointMessageProperty.Name))
				{
					return ((RemoteEndpointMessageProperty)request.Properties[RemoteEndpointMessageProperty.Name]).Address;
				}

				if (HttpContext.Current != null)
				{
					return HttpContext.Current.Request.UserHostAddress;
				}

				return null;
			}
			catch
			{
				// Any failure, such as an unexpected property type in the cast, yields null
				// instead of an exception.
				return null;
			}
		}

		/// <summary>
		/// Данные для отладки.
		/// </summary>
		[HttpGet]
		public GTINEfReport GetInfo()
		{
			try
			{
				// The certificate and secret fields are set to null explicitly. Host and port come
				// from the Kz configuration accessors, and the counter shows requests currently
				// inside StartRequestAsync.
				var report = new GTINEfReport
				{
					certEf = null,
					certKz = null,
					clientId = null,
					secret = null,
					host = Kz<GTINKzHost>.As,
					port = Kz<GTINEfPort>.As.As<int>(),
					stateCount = Kz.Cache.State.Count,
					sgtinCount = Kz.Cache.Sgtin.Count,
					documentCount = Kz.Cache.Document.Count,
					concurrentRequestsCount = _turnLength
				};

				var infoBuilder = new StringBuilder();
				// Each queue manager's state goes on its own line of queueInfo.
				infoBuilder.AppendLine(DocumentSendManager.Instance.GetInfo().ToString());
				infoBuilder.AppendLine(GetRequestInfoManager.Instance.GetInfo().ToString());
				infoBuilder.AppendLine(DownloadTicketManager.Instance.GetInfo().ToString());
				report.queueInfo = infoBuilder.ToString();

				return report;
			}
			catch (Exception ex)
			{
				var guardException = ex as GTINException ?? new GTINException(ex);
				// On failure only the error field is filled and the other report fields keep their
				// defaults.
				return new GTINEfReport {error = guardException.Description};
			}
		}

		/// <summary>
		/// Получить сертификат размаркировщика.
		/// </summary>
		[HttpGet]
		public async Task<string> GetCert()
		{
			try
			{
				// The export runs through Kz.Async.Run; it returns null when no own certificate is
				// configured.
				return await Kz.Async.Run(
					() =>
					{
						var cert = Kz.Cert.Self;
						if (cert == null) return null;
						var certBytes = cert.Export(X509ContentType.Pfx, "<PFX_PASSWORD>");
						// The PFX bytes are returned as a base64 string so they fit in the text
						// response.
						return Convert.ToBase64String(certBytes);
					}
				);
			}
			catch (Exception ex)
			{
				var guardException = ex as GTINException ?? new GTINException(ex);
				Trace.WriteLine(guardException);
				return null;
			}
		}

		/// <summary>
		/// Выполнить комманду.
		/// </summary>
		[HttpPost]
		public CommandResponse ExecuteCommand(CommandRequest request)
		{
			var response = new CommandResponse { Session = request.Session };
			try
			{
				// A blank command goes to ServerCommander.Run with a null command; any other value
				// is resolved to a command type first.
				return string.IsNullOrWhiteSpace(request.Command)
					? ServerCommander.Run(null, request)
					: ResolveCommand(request, response);
			}
			catch (Exception ex)
			{
				// Errors keep the request's Session and return an empty Result with the error
				// report.
				var err = CommandTicket.Error(ex);
				Kz.Log.Trace(err);

				response.Result = string.Empty;
				response.Report = Kz.Cmd.Report(err);
				return response;
			}
		}

		/// <summary>
		/// Разрешить комманду.
		/// </summary>
		private CommandResponse ResolveCommand(CommandRequest request, CommandResponse response)
		{
			var ct = Kz.Ext.ResolveType(request.Command);
			if (ct == null) throw new TypeNotFoundException(request.Command);

			// Parameter must also name a resolvable type, or TypeNotFoundException is thrown
			// before any command is created.
			var pt = Kz.Ext.ResolveType(request.Parameter);
			if (pt == null) throw new TypeNotFoundException(request.Parameter);

			// The command type needs a parameterless constructor and must implement ICommand;
			// otherwise TypeNotSubtypeException is thrown and ExecuteCommand turns it into an
			// error report.
			var command = Activator.CreateInstance(ct) as ICommand;
			if (command == null) throw new TypeNotSubtypeException(request.Command, typeof(ICommand).FullName);

			return ServerCommander.Run(command, request);
		}
	}
}
