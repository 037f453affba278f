/*
 * Loads, filters, saves and deletes survey questions with their answers and contractor links.
 * Active top-level questions come from an Entity Framework view, filtered by deletion and a date
 * window. Each one gets its answers from a stored procedure, its contractor links from one bulk
 * relation list, and its active children one level deep. FilterByContractor then prunes that tree
 * for one contractor. Saves serialize the whole object to XML and pass it, with a global id, to a
 * stored procedure; LoadQuestion instead reads one question from three result sets.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

using ralraRex.EntityFramework;
using ralraRex.CommonEx;

namespace ralraRex.Survey.BusinessObjects
{
    public class SurveyBl
    {
        /// <summary>
        /// Contractor relations are fetched once and matched in memory, but answers and children
        /// are queried per question: each top-level question costs one LoadAnswers call plus one
        /// LoadChildQuestions call, which in turn calls LoadAnswers once per child.
        /// </summary>
        public static List<SURVEY_QUESTION> LoadActiveQuestions()
        {
            List<SURVEY_QUESTION_2_CONTRACTOR> relationsToContractors = GetRelationsToContracotors();
            // Last second of today rather than midnight: a DATE_FROM later today still passes the
            // <= check. DATE_TO is compared with the start of today, so it stays valid all day.
            DateTime today = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            DateTime startOfToday = DateTime.Now.Date;

            using (var entities = new Model(MultiServerBL.ServerConnectionString))
            {
                // A null parent global id marks a top-level question. Nullable parent ids are
                // mapped to 0 and Guid.Empty. Example: a row with DATE_TO at today 00:00 passes
                // the window, while one at yesterday 23:00 is dropped.
                List<SURVEY_QUESTION> list = entities.MV_SURVEY_QUESTION.AsNoTracking()
                    .Where(w => w.ID_SURVEY_QUESTION_PARENT_GLOBAL == null 
                        && w.DATE_DELETED == null
                        && (w.DATE_FROM == null || w.DATE_FROM <= today) 
                        && (w.DATE_TO == null || w.DATE_TO >= startOfToday)).OrderBy(o => o.POS)
                    .Select(s => new SURVEY_QUESTION
                    {
                        ID_SURVEY_QUESTION_GLOBAL = s.ID_SURVEY_QUESTION_GLOBAL,
                        ID_SURVEY_QUESTION = s.ID_SURVEY_QUESTION,
                        ID_SURVEY_QUESTION_PARENT = s.ID_SURVEY_QUESTION_PARENT == null ? 0 : s.ID_SURVEY_QUESTION_PARENT.Value,
                        ID_SURVEY_QUESTION_PARENT_GLOBAL = s.ID_SURVEY_QUESTION_PARENT_GLOBAL == null ? Guid.Empty : s.ID_SURVEY_QUESTION_PARENT_GLOBAL.Value,
                        TEXT = s.TEXT,
                        PARENT_TEXT = s.PARENT_TEXT,
                        CAN_SKIP = s.CAN_SKIP,
                        DATE_FROM = s.DATE_FROM,
                        DATE_TO = s.DATE_TO
                    }).ToList();

                // This loop runs while this context is still open, and each LoadChildQuestions
                // call opens a second context of its own.
                foreach (var question in list)
                {
                    question.Answers.AddRange(LoadAnswers(question.ID_SURVEY_QUESTION));
                    // Relations are attached here and to each child separately, because
                    // AddContractorRelations only touches the question it is given.
                    AddContractorRelations(question, relationsToContractors);

                    List<SURVEY_QUESTION> childs = LoadChildQuestions(question.ID_SURVEY_QUESTION);
                    foreach (var cq in childs)
                        AddContractorRelations(cq, relationsToContractors);

                    question.Questions.AddRange(childs);
                }
                return list;            
            }
        }

        /// <summary>
        /// Keeps a question if it has no contractor items, meaning it is open to everyone, or if
        /// one item's Guid matches. It then recurses into the kept question's children. The kept
        /// objects are the same instances as in the input, so their child lists are rewritten in
        /// place. Example: a parent linked to A and B with a child linked only to B, filtered by A,
        /// keeps the parent and drops the child.
        /// </summary>
        public static List<SURVEY_QUESTION> FilterByContractor(Guid contractorsGuid, List<SURVEY_QUESTION> questions)
        {
            List<SURVEY_QUESTION> filteredQuestions = questions.Where(q => q.ContractorsItems.Count == 0 ||
                q.ContractorsItems.Exists(itm => itm.Guid == contractorsGuid)).ToList();

            foreach (var question in filteredQuestions)
            {
                List<SURVEY_QUESTION> childs = FilterByContractor(contractorsGuid, question.Questions);
                // The recursive call has already copied the surviving children into a new list, so
                // clearing the original list here loses nothing.
                question.Questions.Clear();
                question.Questions.AddRange(childs);
            }

            return filteredQuestions;
        }

        public static void SaveResponse(SURVEY_RESPONSE item)
        {
            string xml = ObjectXmlSerializer.ToXml(item).InnerXml;
            using (var cmd = CustomDataService.ExecStoredProc("USP_SURVEY_RESPONSE_SAVE", new SqlParameter[] {
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_SURVEY_RESPONSE_GLOBAL),
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xml)
            }))
            {
                cmd.AsNonQuery();
            }
        }

        /// <summary>
        /// Uses the same date window as the top-level query but matches on the numeric parent id.
        /// It does not recurse, so grandchildren are never loaded, and it attaches no contractor
        /// relations itself.
        /// </summary>
        public static List<SURVEY_QUESTION> LoadChildQuestions(long parentQuestionId)
        {
            DateTime today = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            DateTime startOfToday = DateTime.Now.Date;

            //Query 1
            List<SURVEY_QUESTION> list = new List<SURVEY_QUESTION>();
            using (var entities = new Model(MultiServerBL.ServerConnectionString))
            {
                // Both parent ids must be set, so a row with a numeric parent but a null parent
                // global id is not returned.
                list = entities.MV_SURVEY_QUESTION.AsNoTracking()
                    .Where(w => w.ID_SURVEY_QUESTION_PARENT_GLOBAL != null && w.DATE_DELETED == null
                        && (w.DATE_FROM == null || w.DATE_FROM <= today)
                        && (w.DATE_TO == null || w.DATE_TO >= startOfToday)
                        && (w.ID_SURVEY_QUESTION_PARENT != null && w.ID_SURVEY_QUESTION_PARENT == parentQuestionId)
                ).OrderBy(o => o.POS)
                .Select(s => new SURVEY_QUESTION
                {
                    ID_SURVEY_QUESTION_GLOBAL = s.ID_SURVEY_QUESTION_GLOBAL,
                    ID_SURVEY_QUESTION = s.ID_SURVEY_QUESTION,
                    ID_SURVEY_QUESTION_PARENT = s.ID_SURVEY_QUESTION_PARENT == null ? 0 : s.ID_SURVEY_QUESTION_PARENT.Value,
                    ID_SURVEY_QUESTION_PARENT_GLOBAL = s.ID_SURVEY_QUESTION_PARENT_GLOBAL == null ? Guid.Empty : s.ID_SURVEY_QUESTION_PARENT_GLOBAL.Value,
                    TEXT = s.TEXT,
                    PARENT_TEXT = s.PARENT_TEXT,
                    CAN_SKIP = s.CAN_SKIP,
                    DATE_FROM = s.DATE_FROM,
                    DATE_TO = s.DATE_TO
                }).ToList();           
            }

            //Query 2
            foreach (var q in list)
            {
                // Answers are read after the context is disposed, with one stored-procedure call
                // per child.
                q.Answers.AddRange(LoadAnswers(q.ID_SURVEY_QUESTION));
            }

            return list;
        }

        /// <summary>
        /// The parameters are sent as a small XML document. Example: id 42 with the default gives
        /// &lt;XML&gt;&lt;ID_SURVEY_QUESTION_PARENT&gt;42&lt;/ID_SURVEY_QUESTION_PARENT&gt;&lt;SHOW_DELETED&gt;0&lt;/SHOW_DELETED&gt;&lt;/XML&gt;.
        /// </summary>
        public static List<SURVEY_ANSWER> LoadAnswers(long parentQuestionId, bool showDeleted = false)
        {
            using (var cmd = CustomDataService.ExecStoredProc("PL_SURVEY_ANSWER",
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.Xml,
                    String.Format("<XML><ID_SURVEY_QUESTION_PARENT>{0}</ID_SURVEY_QUESTION_PARENT><SHOW_DELETED>{1}</SHOW_DELETED></XML>", parentQuestionId, showDeleted ? 1 : 0)
                    )))
            {
                // The collection is fully materialized before the command is disposed on return.
                return cmd.AsCustomDataServiceReader<GenericCollectionDataLoader<SURVEY_ANSWER>>().Collection;
            }
        }

        public static void SaveQuestion(SURVEY_QUESTION item)
        {
            string xml = ObjectXmlSerializer.ToXml(item).InnerXml;
            using (var cmd = CustomDataService.ExecStoredProc("USP_SURVEY_QUESTION_SAVE", new SqlParameter[] {
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.RowGuid),
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xml)
            }))
            {
                cmd.AsNonQuery();
            }
        }
        /// <summary>
        /// Expects three tables: the question, its answers and its contractor items. Only the first
        /// question row is used, and null is returned when there is none. Children are loaded
        /// afterwards through LoadChildQuestions, so they have answers but no contractor items.
        /// </summary>
        public static SURVEY_QUESTION LoadQuestion(Guid questionGuid)
        {
            SURVEY_QUESTION question;
            SqlLoaderEx<SURVEY_QUESTION> l1 = new SqlLoaderEx<SURVEY_QUESTION>();
            List<SURVEY_ANSWER> answers;
            List<DataRowItem> operationItems;

            using (var cmd = CustomDataService.ExecStoredProc("USP_SURVEY_QUESTION_LOAD", new SqlParameter[] {
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, questionGuid)
            }))
            {
                using (var ds = cmd.AsDataSet())
                {
                    question = l1.GetList(ds.Tables[0]).FirstOrDefault();
                    if (question != null)
                    {
                        SqlLoaderEx<SURVEY_ANSWER> l2 = new SqlLoaderEx<SURVEY_ANSWER>();
                        SqlLoaderEx<DataRowItem> l3 = new SqlLoaderEx<DataRowItem>();

                        answers = l2.GetList(ds.Tables[1]);
                        operationItems = l3.GetList(ds.Tables[2]);
                    }
                    else
                    {
                        // These assignments satisfy definite assignment; the values are read only
                        // when a question was found.
                        answers = null;
                        operationItems = null;
                    }
                }
            }
	
            // AddRange would throw on the null lists, so the same check guards this step.
            if (question != null)
            {
                question.Answers.AddRange(answers);
                question.ContractorsItems.AddRange(operationItems);
                question.Questions.AddRange(LoadChildQuestions(question.ID_SURVEY_QUESTION));
            }

            return question;
        }

        /// <summary>
        /// Scans every relation for each question and appends the matches, so calling this twice on
        /// one question duplicates its entries.
        /// </summary>
        private static void AddContractorRelations(SURVEY_QUESTION question, List<SURVEY_QUESTION_2_CONTRACTOR> relations)
        {
            question.ContractorsItems.AddRange(relations.Where(r => r.ID_SURVEY_QUESTION_GLOBAL == question.ID_SURVEY_QUESTION_GLOBAL)
                .Select(r => new DataRowItem { 
                    Guid = r.ID_CONTRACTOR_GLOBAL, 
                    Text = r.CONTRACTORS_NAME 
                }));
        }

        public static List<SURVEY_QUESTION_2_CONTRACTOR> GetRelationsToContracotors()
        {
            List<SURVEY_QUESTION_2_CONTRACTOR> list = new List<SURVEY_QUESTION_2_CONTRACTOR>();
            using (var cmd = CustomDataService.ExecStoredProc("PL_SURVEY_QUESTION_2_CONTRACTOR"))
            using (var ds = cmd.AsDataSet())
            {
                SqlLoaderEx<SURVEY_QUESTION_2_CONTRACTOR> l = new SqlLoaderEx<SURVEY_QUESTION_2_CONTRACTOR>();

                // If the procedure returns no result set, an empty list is returned instead of
                // reading a missing table.
                if (ds.Tables.Count > 0)
                    list.AddRange(l.GetList(ds.Tables[0]));

                return (list);
            }
        }

        /// <summary>
        /// Only the global id is sent; how the row is removed is left to the stored procedure.
        /// </summary>
        public static void DeleteQuestion(Guid questionGuid)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_SURVEY_QUESTION_DELETE", new SqlParameter[] {
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, questionGuid)
            }))
                cmd.AsNonQuery();
        }
    }
}
