/*
 * Sends e-mail notices about update plans and server errors through every database access point
 * whose active protocol is SMTP. A single shared instance exposes three Send overloads that only
 * build a subject and a body. The private Send reads the access points and, when there are none,
 * logs a warning and sends nothing. Otherwise it sends one UTF-8 message per point, from its
 * MAIL_FROM to its MAIL_TO.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Text;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Оповещение ответственного лица о плане обновления и об ошибках сервера обновлений: письмо
	/// через каждую почтовую точку доступа базы (адреса и SMTP точки).
	/// </summary>
	internal class UpdateInformer
	{
		private static readonly UpdateInformer instance = new UpdateInformer();

		public static UpdateInformer Instance
		{
			get { return instance; }
		}

		public void Send(ServerCommandNotifyUpdatePlanError e)
		{
			Send(string.Format("Ошибка плана обновления до версии {0}", e.UpdateVersion),
				string.Format("Критическая дата обновления: {0:dd.MM.yyyy HH:mm}\r\n\r\n{1}", e.CriticalDate, e.UpdateDescription));
		}

		public void Send(ServerCommandNotifyAdministratorEventArgs e)
		{
			Send(string.Format("Предстоящее обновление до версии {0}", e.UpdateVersion),
				string.Format("Обновление будет произведено не позднее {0:dd.MM.yyyy HH:mm}\r\n\r\n{1}", e.CriticalDate, e.UpdateDescription));
		}

		public void Send(Exception ex)
		{
			Send("Ошибка сервера обновлений", ex.ToString());
		}

		private static void Send(string subject, string body)
		{
			// The access point list is read again on every call, so changes to the points apply to
			// the next notice.
			var accessPoints = new ACCESS_POINT_BL().List().Where(p => p.ActiveProtocolEnum == AccessPointProtocol.SMTP).ToList();
			if (accessPoints.Count == 0)
			{
				Logger.Warn("Не задана почтовая точка доступа для оповещения: {0}", subject);
				return;
			}
			foreach (var accessPoint in accessPoints)
			{
				var manager = new AccessPointManagerMail(accessPoint);
				using (var message = new MailMessage(accessPoint.MAIL_FROM, accessPoint.MAIL_TO)
				{
					Subject = subject,
					Body = body,
					SubjectEncoding = Encoding.UTF8,
					BodyEncoding = Encoding.UTF8
				})
				{
					// Each message is disposed after sending; an exception from a send leaves the
					// loop, so later points receive no message.
					manager.Send(message);
				}
			}
		}
	}
}
