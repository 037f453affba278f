/*
 * Fetches information for one marked-item identifier from an external service. It sends a GET
 * request with a client certificate to a URL built from the GTINEfHost setting, "sgtin/" and the
 * identifier. GetEfUrlService rejects a blank host setting before the URL is built. Any failure in
 * the request chain is passed through Catch to WriteLine for logging.
 */
using System;
using ralraRex.Kiz;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Works;

namespace ralraRex.Invoice.Client.Views.InvoiceControl
{
	class KizItemInfoService
	{

		public mark_gtin_response GetSgtinInfo(string gtinSgtin)
		{
			// The host value is concatenated directly with "sgtin/", so any separator between them
			// must come from the configuration.
			var task = (Work<mark_gtin_response>)WebWork<mark_gtin_response>.Op(GetEfUrlService() + "sgtin/" + gtinSgtin)
				.Header(System.Net.HttpRequestHeader.AcceptEncoding, "gzip,deflate")
				.Header(System.Net.HttpRequestHeader.ContentType, "application/json")
				.Header(System.Net.HttpRequestHeader.ContentLength, "0")
				.Certificate(Kz.Cert.Self)
				.GET()
				.Catch(x => WriteLine(x));
			return task.Execute();
		}

		private string GetEfUrlService()
		{
			// The check reads the GTINEfHost setting, and the value returned below comes from
			// the same setting.
			if (string.IsNullOrWhiteSpace(Kz<ralraRex.Kiz.AppConfig.GTINEfHost>.As))
			{
				// Reached when the setting is null, empty or whitespace.
				GTINGuard.Throw(Kz.Guard, "В конфиге не указан url сервиса KIZAPI (нода <GTINEfHost>)");
			}
			return Kz<ralraRex.Kiz.AppConfig.GTINEfHost>.As;
		}

		public void WriteLine(object message)
		{
			// GTINException is tested before the general Exception branch so it is caught there
			// first. A message of any type other than the four tested here produces no log entry.
			var ex = message as GTINException;
			if (ex != null)
			{
				MetaData.Core.Logger.ErrorException("KizItemInfoService.cs -> WriteLine(object message)", ex);
				return;
			}

			var exc = message as Exception;
			if (exc != null)
			{
				MetaData.Core.Logger.ErrorException("KizItemInfoService.cs -> WriteLine(object message)", exc);
				return;
			}

			var gtinFault = message as GTINFault;
			if (gtinFault != null)
			{
				// Placeholder {1} receives the newline, so the fault text is written on its own
				// line after the location prefix.
				MetaData.Core.Logger.Error(@"KizItemInfoService.cs -> WriteLine(object message) {1}gtinFault.Text: {0}", gtinFault.Text, Environment.NewLine);
				return;
			}

			var gtinInfo = message as GTINInfo;
			if (gtinInfo != null)
			{
				MetaData.Core.Logger.Error(@"KizItemInfoService.cs -> WriteLine(object message) {1}gtinInfo.Text: {0}", gtinInfo.Text, Environment.NewLine);
			}
		}
	}
}
