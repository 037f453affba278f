using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.News.Server
{
    /// <summary>
    /// Новости в базе: загрузка и сохранение новости, непрочитанные пользователем новости и
    /// отметка о прочтении.
    /// </summary>
    public class NEWS_BL
    {
        private readonly SqlLoader<NEWS> loader = new SqlLoader<NEWS>();

        /// <summary>
        /// Новость с её аптеками и ролями: заголовок - первая таблица, аптеки (ID_CONTRACTOR) -
        /// вторая, роли (ID_ROLE) - третья.
        /// </summary>
        public NEWS Load(Guid idNewsGlobal)
        {
            DataSet ds = CustomDataService.ExecStoredProc("USP_NEWS_LOAD",
                CustomDataService.CreateSqlParameter("@ID_NEWS_GLOBAL", SqlDbType.UniqueIdentifier, idNewsGlobal)).AsDataSet();
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                throw new InvalidOperationException(string.Format("Новость {0} не найдена", idNewsGlobal));
            NEWS news = loader.LoadItem(ds.Tables[0]);
            if (ds.Tables.Count > 1)
            {
                foreach (DataRow row in ds.Tables[1].Rows)
                    news.Contractors.Add(row.GetLong("ID_CONTRACTOR"));
            }
            if (ds.Tables.Count > 2)
            {
                foreach (DataRow row in ds.Tables[2].Rows)
                    news.Roles.Add(row.GetString("ID_ROLE"));
            }
            return news;
        }

        /// <summary>Сохраняет новость (новую - с новым идентификатором).</summary>
        public void Save(NEWS news)
        {
            if (news.ID_NEWS_GLOBAL == Guid.Empty)
                news.ID_NEWS_GLOBAL = Guid.NewGuid();
            CustomDataService.ExecStoredProc("USP_NEWS_SAVE",
                CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(news).InnerXml)).AsNonQuery();
        }

        /// <summary>
        /// Актуальные сегодня новости для пользователя (его аптеки и ролей), которых он ещё не
        /// прочитал, по дате.
        /// </summary>
        public List<NEWS> ListUnread(Guid idUserGlobal)
        {
            DataSet ds = CustomDataService.ExecStoredProc("USP_NEWS_UNREAD_LIST",
                CustomDataService.CreateSqlParameter("@ID_USER_GLOBAL", SqlDbType.UniqueIdentifier, idUserGlobal)).AsDataSet();
            if (ds.Tables.Count == 0)
                return new List<NEWS>();
            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>Отмечает новость прочитанной пользователем.</summary>
        public void MarkRead(Guid idNewsGlobal, Guid idUserGlobal)
        {
            CustomDataService.ExecStoredProc("USP_NEWS_READ",
                CustomDataService.CreateSqlParameter("@ID_NEWS_GLOBAL", SqlDbType.UniqueIdentifier, idNewsGlobal),
                CustomDataService.CreateSqlParameter("@ID_USER_GLOBAL", SqlDbType.UniqueIdentifier, idUserGlobal)).AsNonQuery();
        }
    }
}
