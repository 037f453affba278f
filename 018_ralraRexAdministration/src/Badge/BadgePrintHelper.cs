/*
 * Prints and designs the user badge report. The layout is kept as Base64 text in a template record
 * named Badge.TemplateCode. getReport decodes it onto a fresh XtraReportBadge and keeps that
 * report's own layout when there is no record or no text. Edit opens the designer, and tool_OnSave
 * writes the layout back, creating the record on first save. ResetPattern deletes the record so
 * the built-in layout returns, and Print builds one Badge per requested user and binds the list to
 * the report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using ralraRex.BusinessObjects.Documents.Template;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.Reporting.Core;
using ralraRex.Reporting.Core.Designer;
using ralraRex.Server.Core.Template;
using DialogResult = System.Windows.Forms.DialogResult;
using Utils = ralraRex.MetaData.Core.Utils;





namespace ralraRex.Administration.Badge
{
	/// <summary>
	/// Класс-помощник при работе с печатью бейджей
	/// НАЧАЛО ВНИМАНИЕ НАЧАЛО
	/// Если ты поменял название свойства класса Badge, то не забудь откорректировать и шаблон бейджа, чтобы он пошынковался
	/// КОНЕЦ ВНИМАНИЕ КОНЕЦ
	/// </summary>
	public class BadgePrintHelper
	{
		private TEMPLATE_BL templateBl = new TEMPLATE_BL();
		private const char specialCode = '*';
		private const string resetPatternMsg = "Возврат шаблона";


		/// <summary>
		/// УЖАСНО
		/// Рудимент рудимента рудиментарного шаблона
		/// Необходим для обратной совместимости
		/// </summary>
		public BadgePrintHelper()
		{
			// Every construction loads the stored layout and, if it still has labels from the
			// older design, deletes it silently before any print or edit uses it.
			var template = templateBl.GetTemplateByName(0, Badge.TemplateCode);
			if(template != null)
			{
				using(XtraReport report = getReport(template))
				{
					CheckAndResetOldObsoletePattern(report);
				}
			}
		}

		/// <summary>
		/// УЖАСНО
		/// Рудимент рудимента рудиментарного шаблона
		/// Необходим для обратной совместимости
		/// </summary>
		/// <param name="report"></param>
		private void CheckAndResetOldObsoletePattern(XtraReport report)
		{
			var labels = report.AllControls<XRLabel>();
			// Matching is case-sensitive on control Name; a label named either ПолноеИмя or Роли
			// marks the stored layout as obsolete.
			bool hasObsoleteComponents = labels.Where(w => string.Compare(w.Name, "ПолноеИмя", false) == 0).Any()
				|| labels.Where(w => string.Compare(w.Name, "Роли", false) == 0).Any();

			if(hasObsoleteComponents)
			{
				ResetPattern(true);
			}
		}



		public void Print(List<Guid> ids, bool showPreview = true)
		{
			ISecurityProvider securityProvider = SecurityContextEx.Context.SecurityProvider;
			// Ids with no matching user are skipped, so there can be fewer badges than ids, and an
			// empty list gives a report with no data.
			var users = securityProvider.UserList(true)
				.Where(w => ids.Contains(w.Id_user_global))
				.ToList();
			List<Badge> badges = new List<Badge>();

			foreach(var user in users)
			{
				Badge item = new Badge()
				{
					ПолноеИмя = user.Full_name,
				};


				//почему-то неверно работает в некоторых случаях Base64.
				//Например строка _? рядом с концом имеет = вместо ?
				string str = Utils.Base64Hash(user.Name);
				string prefix;
				// The prefix always has three characters: a shorter hash is padded with '*' (e.g.
				// "Qw" becomes "Qw*"), and a longer one such as "Qwerty" is cut to "Qwe".
				if(str.Length <= 3)
				{
					prefix = str;
					while(prefix.Length != 3)
					{
						prefix += specialCode;
					}

				}
				else
				{
					prefix = str.Substring(0, 3);
				}

				// The barcode payload is the prefix followed by the stored password hash. It is
				// passed through ReverseXor, ASCII-encoded and Base64-encoded, and then kept as
				// the ASCII bytes of that Base64 text.
				var val = prefix + user.Password_hash;

				item.ШтрихКод = System.Text.Encoding.ASCII.GetBytes(
					Convert.ToBase64String(
						System.Text.Encoding.ASCII.GetBytes(
							val.ReverseXor())));
				item.Должность = user.Position;

				badges.Add(item);
			}

			// The template is fetched again rather than reused from the constructor, so a reset
			// done there takes effect; a null result keeps the built-in layout.
			TEMPLATE template = templateBl.GetTemplateByName(0, Badge.TemplateCode);
			using(XtraReport report = getReport(template))
			{
				report.DataSource = badges;
				// With exactly one badge the person's full name becomes the report's display name.
				if(badges.Count == 1)
				{
					report.DisplayName = badges.First().ПолноеИмя;
				}

				using(ReportPrintToolLite tool = new ReportPrintToolLite(report))
				{
					//так исправим баг DevExpress например с надписью "Утверлил:" вместо "Утвердил:"
					tool.PreviewForm.PrintBarManager.LargeIcons = false;


					// showPreview defaults to true; false skips the preview and opens the print
					// dialog directly.
					if(showPreview)
					{
						tool.ShowPreviewDialog();
					}
					else
					{
						tool.PrintDialog();
					}
				}
			}
		}

		private XtraReport getReport(TEMPLATE template)
		{
			var report = new XtraReportBadge();
			if(template != null)
			{
				string xml = template.XML;
				if(!string.IsNullOrWhiteSpace(xml))
				{
					// The XML field holds Base64 text, which is decoded to bytes and loaded as a
					// report layout.
					byte[] b = Convert.FromBase64String(xml);
					using(var s = new MemoryStream(b))
					{
						if(s != null)
						{
							s.Position = 0;
							report.LoadLayout(s);
						}
					}
				}
			}
			return report;
		}

		public void Edit()
		{
			TEMPLATE template = templateBl.GetTemplateByName(0, Badge.TemplateCode);
			var report = getReport(template);


			ReportDesignToolEx tool = new ReportDesignToolEx(report, null);

			// Storing the tool in the form's Tag lets form_FormClosing find it and unsubscribe
			// both handlers when the designer closes.
			tool.OnSave += tool_OnSave;

			var form = (XRDesignForm)tool.DesignForm;
			form.Tag = tool;

			form.FormClosing += form_FormClosing;
			form.Text = "Редактирование шаблона бейджа";

			report.DisplayName = "Шаблон бейджа";

			tool.ShowDesignerDialog();
		}

		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			var form = (Form)sender;
			form.FormClosing -= form_FormClosing;
			ReportDesignToolEx tool = (ReportDesignToolEx)form.Tag;
			tool.OnSave -= tool_OnSave;
		}

		/// <summary>
		/// Обнуление шаблона. Т.е. просто удаляем его
		/// </summary>
		/// <param name="silent">Тихо ли удалить?!</param>
		public void ResetPattern(bool silent)
		{
			TEMPLATE template = templateBl.GetTemplateByName(0, Badge.TemplateCode);
			if(template == null)
			{
				// With no stored record the report already uses its built-in layout, so nothing is
				// deleted.
				MessageBox.Show("Шаблон не содержит изменений", resetPatternMsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if(silent)
			{
				// Silent mode deletes without asking; the constructor relies on this for obsolete
				// layouts.
				templateBl.DeleteTemplate(template.ID_TEMPLATE);
			}
			else
			{
				if(
					MessageBox.Show("Вернуть первоначальный шаблон?", resetPatternMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					==
					DialogResult.Yes)
				{
					templateBl.DeleteTemplate(template.ID_TEMPLATE);
				}

			}
		}



		private void tool_OnSave(object sender, EventArgs e)
		{
			using(MemoryStream s = new MemoryStream())
			{
				// A missing record is created with ID_TABLE_DATA 0, IS_DEFAULT false and NAME
				// Badge.TemplateCode, the same key every lookup here uses.
				TEMPLATE template = templateBl.GetTemplateByName(0, Badge.TemplateCode);
				if(template == null)
				{
					template = new TEMPLATE()
					{
						ID_TABLE_DATA = 0,
						IS_DEFAULT = false,
						NAME = Badge.TemplateCode,
					};
				}
				ReportDesignToolEx tool = (ReportDesignToolEx)sender;
				tool.Report.SaveLayout(s);
				s.Position = 0;
				// The layout is stored as Base64 of the saved stream, the encoding getReport
				// decodes.
				template.XML = Convert.ToBase64String(s.ToArray());
				s.Close();
				s.Flush();

				templateBl.SaveTemplate(template.ID_TEMPLATE, template.ID_TABLE_DATA, template.NAME, template.XML);
			}
		}
	}
}
