/*
 * Shows information about a scanned code by chaining a remote lookup with a local stored-procedure
 * lookup and merging both into one row list for the view. Run wires the view's events and
 * registers the presenter as a global Trace listener. While the view is open, typed status, fault
 * and error objects traced anywhere in the process reach the view's info and error outputs, and
 * closing the view removes the listener. Each scan runs GetInfo as a chain of works, and later
 * steps read the Result of works yielded earlier.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.MetaData.Client;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.Kiz.Extensions.InfoProcesses;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
	public class KizInfoPresenter : TraceListener
	{
		IKizInfoView _view;

		public void Run(IKizInfoView view)
		{
			_view = view;
			// Unsubscribing before subscribing keeps a single handler if Run is called again on
			// the same view, so one scan is not handled twice.
			_view.KizInfoReceived -= OnKizInfoReceived;
			_view.KizInfoReceived += OnKizInfoReceived;

			AppManager.RegisterForm(_view as Form, "");
			_view.Show();

			// The listener must be registered before the Info call below, because Info goes
			// through Trace and reaches the view only through this presenter's WriteLine(object).
			AddListener();
			_view.ViewClosed -= DelListener;
			_view.ViewClosed += DelListener;
			Info("Сканируйте КИЗ для получения информации о нем");
		}

		void AddListener()
		{
			// Adds the presenter only when this instance is not yet registered, so repeated Run
			// calls leave one entry.
			int index = IndexOfListeners();
			if (index < 0)
			{
				lock (Trace.Listeners)
				{
					Trace.Listeners.Add(this);
				}
			}
		}

		void DelListener()
		{
			int index = IndexOfListeners();
			if (index >= 0)
			{
				lock (Trace.Listeners)
				{
					Trace.Listeners.RemoveAt(index);
				}
			}
		}

		/// <summary>
		/// Matches by reference rather than Equals, so only this exact instance is found; returns
		/// -1 when it is absent.
		/// </summary>
		int IndexOfListeners()
		{
			lock (Trace.Listeners)
			{
				for (int i = 0; i < Trace.Listeners.Count; i++)
				{
					if (object.ReferenceEquals(this, Trace.Listeners[i]))
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Plain string traces are dropped, so ordinary Trace text from other code never appears in
		/// the view; only the typed objects handled below are shown.
		/// </summary>
		public override void Write(string message)
		{
		}

		public override void WriteLine(string message)
		{
		}

		public override void Write(object message)
		{
			WriteLine(message);
		}

		/// <summary>
		/// Dispatches on runtime type: GTINException is tested before the general Exception case,
		/// then GTINFault and GTINInfo. Error kinds go to WriteError and GTINInfo goes to
		/// WriteInfo, while blank text and any other type are ignored.
		/// </summary>
		public override void WriteLine(object message)
		{
			GTINException ex = message as GTINException;
			if (ex != null)
			{
				string text = ex.Description;
				if(!string.IsNullOrWhiteSpace(text))
					_view.WriteError(text);
				return;
			}

			Exception exc = message as Exception;
			if (exc != null)
			{
				string text = exc.Message;
				if (!string.IsNullOrWhiteSpace(text))
					_view.WriteError(text);
				return;
			}

			GTINFault fault = message as GTINFault;
			if (fault != null)
			{
				string text = fault.Text;
				if (!string.IsNullOrWhiteSpace(text))
					_view.WriteError(text);
				return;
			}

			GTINInfo info = message as GTINInfo;
			if (info != null)
			{
				string text = info.Text;
				if (!string.IsNullOrWhiteSpace(text))
					_view.WriteInfo(text);
				return;
			}
		}

		void OnKizInfoReceived(string gtinSgtin)
		{
			_view.WriteWait("Запрос данных...");
			// An exception escaping the chain is passed to WriteLine, so it appears in the view as
			// an error line.
			GetInfo(gtinSgtin).Work()
				.Catch(x =>
				{
					WriteLine(x);
				})
				.Start()
				;
		}

		IEnumerable<IWork> GetInfo(string gtinSgtin)
		{
			bool isError = false;

			// Codes shorter than 27 characters take the SSCC request path and longer ones the
			// SGTIN path; for example, a 20-character code is sent as an SSCC.
			bool isBox = gtinSgtin.Length < 27;
			_view.WriteWait(isBox ? "Запрос данных о коробе..." : "Запрос данных о КИЗ...");
			Work<ralraRex.Kiz.Extensions.Bases.Eav[]> workInfo = isBox ? GetSsccInfo(gtinSgtin).Work<ralraRex.Kiz.Extensions.Bases.Eav[]>() : GetSgtinInfo(gtinSgtin).Work<ralraRex.Kiz.Extensions.Bases.Eav[]>();
			isError = false;
			// A failure here sets isError and is reported, but the chain continues, so local data
			// is still fetched.
			workInfo.Catch(x =>
			{
				isError = true;
				WriteLine(x);
			});
			yield return workInfo;

			// The local lookup runs whatever the remote outcome, and it can also set isError.
			Work<ralraRex.Kiz.Extensions.Bases.Eav[]> workLocalInfo = GetLocalInfo(gtinSgtin).Work<ralraRex.Kiz.Extensions.Bases.Eav[]>()
				.Catch(x =>
				{
					isError = true;
					WriteLine(x);
				});
			yield return workLocalInfo;

			// The success notice needs both steps to pass and a remote result to exist.
			if (!isError && workInfo.Result != null)
				Info("Получены данные о " + (isBox ? "коробе" : "КИЗ"));

			// Null results become empty arrays, so the view always receives a list; for example, 5
			// remote rows plus the 7 local rows give 12, with the remote rows first.
			List<ralraRex.Kiz.Extensions.Bases.Eav> list = new List<ralraRex.Kiz.Extensions.Bases.Eav>();
			list.AddRange(workInfo.Result ?? new ralraRex.Kiz.Extensions.Bases.Eav[] { });
			list.AddRange(workLocalInfo.Result ?? new ralraRex.Kiz.Extensions.Bases.Eav[] { });

			_view.SetDatasource(list.ToArray());
		}

		IEnumerable<IWork> GetSgtinInfo(string gtinSgtin)
		{
			mark_gtin_request request = new mark_gtin_request()
			{
				sgtins = new string[] { gtinSgtin }
			};
			CmdWork<mark_gtin_response> cmdWork = CmdWork<mark_gtin_response, mark_gtin_request>.Op<KizInfoSgtinRemoteCommand>(request);
			yield return cmdWork;

			// A non-null message stops this chain before conversion, and the fault is shown
			// through WriteLine directly.
			string errorMessage = Kz.Cmd.ErrorMessage(cmdWork.Error);
			if (errorMessage != null)
			{
				WriteLine(new GTINFault(errorMessage));
				yield break;
			}

			yield return Work<ralraRex.Kiz.Extensions.Bases.Eav[]>.Op(() => Kz.Ext.Eav(cmdWork.Result));
		}

		IEnumerable<IWork> GetSsccInfo(string gtinSgtin)
		{
			mark_sscc_request request = new mark_sscc_request()
			{
				ssccs = new string[] { gtinSgtin }
			};
			CmdWork<mark_sscc_response> cmdWork = CmdWork<mark_sscc_response, mark_sscc_request>.Op<KizInfoSsccRemoteCommand>(request);
			yield return cmdWork;

			string errorMessage = Kz.Cmd.ErrorMessage(cmdWork.Error);
			if (errorMessage != null)
			{
				WriteLine(new GTINFault(errorMessage));
				yield break;
			}

			yield return Work<ralraRex.Kiz.Extensions.Bases.Eav[]>.Op(() => Kz.Ext.Eav(cmdWork.Result));
		}

		IEnumerable<IWork> GetLocalInfo(string gtinSgtin)
		{
			SqlWork<KizLocalInfo> workLocalInfo = SqlWork<KizLocalInfo>
				.Sp("USP_KIZ_GTIN_SGTIN_INFO")
				.Param("@GTIN_SGTIN", gtinSgtin, SqlDbType.NVarChar);

			yield return workLocalInfo;
			// There is one fixed slot per displayed field, so adding a field means growing the
			// array. All rows use Id 0, ParentId -1 and Level 0.
			ralraRex.Kiz.Extensions.Bases.Eav[] items = new ralraRex.Kiz.Extensions.Bases.Eav[7];
			// If no row is returned, an empty KizLocalInfo is used, so all seven rows are still
			// produced, holding nulls.
			KizLocalInfo info = (workLocalInfo != null && workLocalInfo.Result != null) ? workLocalInfo.Result : new KizLocalInfo();
			items[0] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "INVOICE_DATE",
				Attribute = "Дата поступления",
				Value = info.INVOICE_DATE != DateTime.MinValue ? (object)info.INVOICE_DATE : null
			};
			items[1] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "INVOICE_NUMBER",
				Attribute = "ПН №",
				Value = info.INVOICE_NUMBER
			};
			items[2] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "INCOMING_NUMBER",
				Attribute = "Номер документа поставщика",
				Value = info.INCOMING_NUMBER
			};
			items[3] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "SUPPLIER",
				Attribute = "Поставщик",
				Value = info.SUPPLIER
			};
			items[4] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "SUPLIER_KIZ_CODE",
				Attribute = "Код поставщика в маркировке",
				Value = info.SUPLIER_KIZ_CODE
			};
			items[5] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "SUPPLIER_ACCEPTION_TYPE",
				Attribute = "Тип акцепта",
				Value = info.SUPPLIER_ACCEPTION_TYPE
			};
			items[6] = new ralraRex.Kiz.Extensions.Bases.Eav()
			{
				Id = 0,
				ParentId = -1,
				Level = 0,
				Property = "STATUS_NAME",
				Attribute = "Статус КИЗ",
				Value = info.STATUS_NAME
			};

			// The rows are wrapped in a final work so the caller reads them from Result, the same
			// way as on the remote path.
			yield return Work<ralraRex.Kiz.Extensions.Bases.Eav[]>.Op(() => items);
		}

		private void Info(string s)
		{
			// This goes through Trace, so it reaches the view only while this presenter is a
			// registered listener.
			Trace.WriteLine(new GTINInfo(s));
		}

		static string GetEfUrlService()
		{
			// A blank GTINEfHost setting is passed to Kz.Guard.Throw with a config message;
			// otherwise Kz.Config.EfHost is returned.
			if (String.IsNullOrWhiteSpace(Kz<AppConfig.GTINEfHost>.As))
			{
				Kz.Guard.Throw("В конфиге не указан url сервиса KIZAPI (нода <GTINEfHost>)");
			}
			return Kz.Config.EfHost;
		}

	}
}
