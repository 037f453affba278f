/*
 * Business logic for report templates, keyed by the report's tableDataId. Each method calls one
 * TEMPLATE_DALC method. Failures are not thrown to the caller; they become sentinel results
 * instead: null for objects and lists, -1 for a saved id, and false for flags. Most failures are
 * logged. Callers must check for these sentinels, because a failure and an empty or negative
 * answer can look alike.
 */
namespace ralraRex.Server.Core.Template
{
    using System;
    using System.Collections;
    using System.Data;

    using ralraRex.BusinessObjects.Documents.Template;
    using ralraRex.Common;
    using ralraRex.Interfaces;

    [DisplayNameEx("Шаблон")]
    [BLCategory("Документы")]
    public class TEMPLATE_BL : BusinessLogicBase
    {
        private TEMPLATE_DALC dalc = new TEMPLATE_DALC();
        public override DALCBase mainDALC { get { return dalc; } }

        /// <summary>
        /// Возвращает все шаблоны для указанного отчета.
        /// </summary>
        /// <param name="tableDataId">Id отчета.</param>
        public IList GetTemplatesByTableDataId(long tableDataId)
        {
            // The list stays empty when the procedure returns no rows, but becomes null on any
            // failure, so null and empty mean different things.
            ArrayList list = new ArrayList();
            try
            {
                // The DALC returns null when Fill fails. Reading ds.Tables then throws, which the
                // catch below turns into a null result.
                DataSet ds = dalc.GetTemplatesByTableDataId(tableDataId);
                
                foreach (DataRow row in ds.Tables[0].Rows) 
                {
                    list.Add(new TEMPLATE(row));    
                }
            }
            catch
            {
                list = null;
            }

            return list;
        }

        public TEMPLATE LoadTemplate(long templateId)
        {
            try
            {
                DataSet ds = dalc.LoadTemplate(templateId);

                // Each check guards a case in which there is nothing to build from, including the
                // null DataSet the DALC returns on a fill error.
                if (ds == null || ds.Tables == null || ds.Tables.Count == 0 || ds.Tables[0].Rows == null || ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // Only the first row is used, even if the procedure returned several.
                return new TEMPLATE(ds.Tables[0].Rows[0]);
            }
            catch
            {
                return null;
            }
        }

        public long SaveTemplate(long templateId, long tableDataId, string name, string xml)
        {
            try
            {
                return dalc.SaveTemplate(templateId, tableDataId, name, xml);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка при сохранении шаблона", ex);
                // -1 marks a failed save, so callers must treat any negative id as an error, not
                // as a template id.
                return -1;
            }
        }

        public bool DeleteTemplate(long templateId)
        {
            try
            {
                dalc.DeleteTemplate(templateId);
                // True means only that no exception was raised; the number of rows affected is not
                // checked.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка при удалении шаблона", ex);
                return false;
            }
        }

        public bool SetDefaultTemplate(long templateId)
        {
            try
            {
                dalc.SetDefaultTemplate(templateId);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка при установке шаблона по умолчанию", ex);
                return false;
            }
        }

        public TEMPLATE GetDefaultTemplate(long tableDataId)
        {
            try
            {
                DataSet ds = dalc.GetDefaultTemplate(tableDataId);
                // When no default exists, Rows[0] throws IndexOutOfRangeException. That is caught
                // and logged, and null is returned, so the log also records "no default" cases.
                return new TEMPLATE (ds.Tables[0].Rows[0]);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка при получении шаблона по умолчанию", ex);
                return null;
            }
        }

        public TEMPLATE GetTemplateByName(long tableDataId, string name)
        {
            TEMPLATE result = null;

            try
            {
                DataSet ds = dalc.GetTemplateByName(tableDataId, name);

                // Exactly one table with exactly one row is required. Zero matches, or two or
                // more, give null without a log entry. A null DataSet from the DALC throws here
                // and is logged.
                if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1) 
                {
                    result = new TEMPLATE (ds.Tables[0].Rows[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка при получении шаблона по имени", ex);
            }

            return result;
        }

        public bool ChechName(long tableDataId, string name)
        {
            try
            {
                // The result is true when the name is free. False can mean either that the name is
                // taken or that the check failed, because both the DALC and this catch return
                // false on errors.
                return dalc.CheckName(tableDataId, name);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка при проверки имени шаблона", ex);
                return false;
            }
        }
    }
}
