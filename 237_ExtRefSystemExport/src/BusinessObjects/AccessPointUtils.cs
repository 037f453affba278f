/*
 * Builds a readable Russian description of where an access point manager sends exported data,
 * picking the destination fields from the active protocol and appending them to a fixed prefix.
 */
using ralraRex.CommonEx.AccessPoint;

namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Description of AccessPointUtils.
	/// </summary>
	public class AccessPointUtils
	{
		public AccessPointUtils()
		{
		}

        public static string GetApDescription(AccessPointManager apm)
        {
            // A null manager gives an empty string, not the bare prefix.
            if(apm == null)
            {
                return string.Empty;
            }
            string apDescription = "Экспорт данных ";
            // Each protocol adds only its own destination fields. For example, FTP adds the server
            // and then, on a new line, the folder.
            switch(apm.AccessPoint.ActiveProtocolEnum)
			{
                case AccessPointProtocol.FILE:
                    apDescription += string.Format("в каталог {0}", apm.AccessPoint.FILE_DIRECTORY);
                    break;
                case AccessPointProtocol.FTP:
                    apDescription += string.Format("на ftp: {0}\r\n В папку: {1}",
                                                   apm.AccessPoint.FTP_SERVER,
                                                   apm.AccessPoint.FTP_DIRECTORY);
                    break;
                case AccessPointProtocol.HTTP:
                    apDescription += string.Format("на URL: {0}", apm.AccessPoint.HTTP_ADDRESS);
                    break;
                case AccessPointProtocol.SMTP:
                    apDescription += string.Format("на email: {0}", apm.AccessPoint.MAIL_TO);
                    break;
                // NULL and any protocol not listed leave the bare prefix, so the result then names
                // no destination.
                case AccessPointProtocol.NULL:
			    default:
			        break;
			}
            return apDescription;
        }
	}
}
