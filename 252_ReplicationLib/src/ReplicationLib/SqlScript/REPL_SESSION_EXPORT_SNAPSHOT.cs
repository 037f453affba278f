/*
 * Generates snapshot-export SQL that walks a tree of dependent tables. For each parent that has
 * children, it builds a procedure filling the children's #table$ROWS temp tables from rows already
 * selected for that parent. AddChildRecursive writes the body for one level, recursing so that a
 * child's own call sits inside its parent's procedure. It then registers the body in
 * ReplProcXXXPrepareInheritedCollection, which reuses identical bodies and makes names unique. The
 * caller's StringBuilder receives only the guarded EXEC of the registered procedure, and
 * GetReplXxxPrepareInheritProcBody later returns the create scripts of all registered procedures
 * in registration order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Core;

namespace ReplicationLib.SqlScript
{
    /// <summary>
    /// Name is the part used in REPL_SNAPSHOT_{Name}_PREPARE_INHERIT, Body holds the statements
    /// between BEGIN and END, and FullSqlCode is the complete create-and-alter script.
    /// </summary>
    internal class ReplProcXXXPrepareInheritedItem
    {
        public ReplProcXXXPrepareInheritedItem(string aName, string aBody, string aFullSqlCode)
        {
            Name = aName;
            Body = aBody;
            FullSqlCode = aFullSqlCode;
        }

        public string Name { get; set; }
        public string Body { get; set; }
        public string FullSqlCode { get; set; }
    }

    internal class ReplProcXXXPrepareInheritedCollection
    {
        /// <summary>
        /// Kept in insertion order, which is the order in which AllProcCode emits the procedures.
        /// </summary>
        private readonly List<ReplProcXXXPrepareInheritedItem> m_ReplXxxPrepareInheritProcList = new List<ReplProcXXXPrepareInheritedItem>();

        public string Add(string aName, string aBody)
        {
            // Identical bodies share one procedure: the existing name is returned and nothing new
            // is added.
            ReplProcXXXPrepareInheritedItem findResult = m_ReplXxxPrepareInheritProcList.Find(x => x.Body == aBody);
            if (findResult != null)
            {
                return findResult.Name;
            }
            string locNewName = aName;
            int index = 0;
            // On a name clash with a different body, suffixes _001, _002 and so on are tried, e.g.
            // ORDERS already taken gives ORDERS_001, then ORDERS_002 if that is taken too.
            while (m_ReplXxxPrepareInheritProcList.Find(x => x.Name == locNewName) != null)
            {
                locNewName = string.Format("{0}_{1:000}", aName, ++index);
            }
            m_ReplXxxPrepareInheritProcList.Add(new ReplProcXXXPrepareInheritedItem(locNewName, aBody, GetProcSqlCode(locNewName, aBody)));
            return locNewName;
        }

        private string GetProcSqlCode(string aName, string aBody)
        {
            // The first batch creates an empty stub only when the procedure is missing and grants
            // EXEC to PUBLIC, so the ALTER that follows works on both first and repeated runs.
            string procExistenceCheckCode = string.Format(
                "-------------------------------------------------------------------------------\n" +
                "--><-- 11802_REPL_SNAPSHOT_{0}_PREPARE_INHERIT --><--\n" +
                "-------------------------------------------------------------------------------\n" +
                "IF OBJECT_ID('DBO.[REPL_SNAPSHOT_{0}_PREPARE_INHERIT]') IS NULL\n" +
                "BEGIN\n" +
                "    EXEC('CREATE PROCEDURE DBO.[REPL_SNAPSHOT_{0}_PREPARE_INHERIT] AS RETURN')\n" +
                "    GRANT EXEC ON [DBO].[REPL_SNAPSHOT_{0}_PREPARE_INHERIT] TO [PUBLIC]\n" +
                "END\n" +
                "GO", aName);

            // aBody is concatenated into the format string itself, so a brace inside it would be
            // read as a format item.
            string procCreationCode = string.Format(
                "\nALTER PROCEDURE DBO.[REPL_SNAPSHOT_{0}_PREPARE_INHERIT]\n" +
                "    @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER = null\n" +
                "AS\n" +
                "BEGIN\n" + aBody + "END\nGO\n", aName);
            return procExistenceCheckCode + procCreationCode;
        }

        /// <summary>
        /// Cгенерированный код для создания процедур
        /// </summary>
        public string AllProcCode
        {
            get
            {
                StringBuilder result = new StringBuilder();
                foreach (ReplProcXXXPrepareInheritedItem item in m_ReplXxxPrepareInheritProcList)
                {
                    result.AppendLine(item.FullSqlCode);
                }

                // The header line is added even when no procedure has been registered.
                return "-- GetReplXXXPrepareInheritProcBody\n\n" + result;
            }
        }
    }

    /// <summary>
    /// Вспомогательный класс, создания процедуры формирования сессии экспорта для конкретной базы в соответствии
    /// с настройками правил репликации
    /// </summary>
    public class REPL_SESSION_EXPORT_SNAPSHOT
    {
        /// <summary>
        /// Shared by all AddChildRecursive calls on this instance, so identical bodies under
        /// different parents collapse into one procedure.
        /// </summary>
        private ReplProcXXXPrepareInheritedCollection m_ReplProcXXXPrepareInherited = new ReplProcXXXPrepareInheritedCollection();
         
        /// <summary>
        /// Сгенерированный код для создания процедур
        /// </summary>
        public string GetReplXxxPrepareInheritProcBody
        {
            get
            {
                return m_ReplProcXXXPrepareInherited.AllProcCode;
            }
        }

        /// <summary>
        /// Рекурсивный обход дерева наследственных таблиц
        /// </summary>
        /// <param name="level">уровень вложенности</param>
        /// <param name="tree">деревоо</param>
        /// <param name="sb">строка, содежащая sql запрос</param>
        /// <param name="parent">родитель</param>
        /// <param name="parentName">имя таблицы</param>
        public void AddChildRecursive(int level, List<RepTableExportStructure> tree, StringBuilder sb, Guid parent, string parentName)
        {
            // Depth guard: level values up to 32 are accepted and 33 throws, which also stops a
            // tree that loops back on itself.
            const int MAX_REC_DEPTH = 32;
            if (level > MAX_REC_DEPTH)
            {
                throw new Exception("Вложенность дерева зависимостей превышает " + MAX_REC_DEPTH);
            }
            // A leaf produces neither a procedure nor a call.
            bool childFound = tree.Any(exp => exp.ParentId == parent);
            if (!childFound)
            {
                return;
            }

            const string padLeft = "    ";
            // Only the first item for each child Id is kept, so a child listed twice under this
            // parent is loaded once.
            Dictionary<Guid, RepTableExportStructure> uniqueMatches = new Dictionary<Guid, RepTableExportStructure>();
            foreach (RepTableExportStructure item in tree)
            {
                if (item.ParentId != parent) continue;
                if (uniqueMatches.ContainsKey(item.Id)) continue;
                uniqueMatches[item.Id] = item;
            }
            StringBuilder sb_locProcBody = new StringBuilder();
            foreach (RepTableExportStructure match in uniqueMatches.Values)
            {
                RepTable tableP = match.Parent.RepTableByName(match.TableNameParent, true);
                RepTable tableL = match.Parent.RepTableByName(match.TableNameLocal, true);
                sb_locProcBody.AppendLine("");
                sb_locProcBody.AppendFormat(
@"{0}INSERT INTO #{1}$ROWS ({2})
"
, padLeft, tableL.TableName, tableL.PrimaryKeyLocal);
                sb_locProcBody.AppendFormat(
@"{0}    SELECT DISTINCT TCHD.{2} FROM {1} TCHD (NOLOCK)
"
, padLeft, tableL.TableName, tableL.PrimaryKeyLocal);


                // Full-snapshot tables load every row; other tables load only rows linked by the
                // key fields to parent rows already in #parent$ROWS.
                if (!tableL.IsSnapshotFullExport)
                {
                    sb_locProcBody.AppendFormat(
@"{0}    INNER JOIN {1} TPAR (NOLOCK) ON TPAR.{2} = TCHD.{3}
"
, padLeft, tableP.TableName, match.KeyFieldParent, match.KeyFieldLocal);
                    sb_locProcBody.AppendFormat(
@"{0}    INNER JOIN #{1}$ROWS TROWS (NOLOCK) ON TROWS.{2} = TPAR.{2}
"
, padLeft, tableP.TableName, tableP.PrimaryKeyLocal);
                }
                
                // NOT EXISTS skips keys that are already present, so several parents or repeated
                // runs do not add duplicate rows.
                sb_locProcBody.AppendFormat(
@"{0}    WHERE NOT EXISTS (SELECT * FROM #{1}$ROWS R WHERE R.{2} = TCHD.{2})
", padLeft, tableL.TableName, tableL.PrimaryKeyLocal);
                if (!string.IsNullOrEmpty(match.AddLinkCondition))
                {
                    sb_locProcBody.AppendFormat(
@"{0}    AND {1}
", padLeft, match.AddLinkCondition);
                }

                // Recursing into sb_locProcBody puts the child's own call right after its INSERT
                // inside this procedure, so grandchildren see the child rows. Deeper procedures
                // are also registered before this one.
                AddChildRecursive(level + 1, tree, sb_locProcBody, match.Id, match.TableNameLocal);
            }
            // The returned name can differ from parentName after reuse or renaming, so the EXEC
            // uses the returned name.
            string newProcName = m_ReplProcXXXPrepareInherited.Add(parentName, sb_locProcBody.ToString());
            // The call runs only when #parentName$ROWS holds rows.
            sb.AppendFormat(
                "\n{0}-- ВЫГРУЗКА ЗАВИСИМЫХ УЗЛОВ ДЛЯ {1}\n" +
                "{0}IF EXISTS(SELECT * FROM #{1}$ROWS)\n" +
                "{0}BEGIN\r\n" +
                "{0}    EXEC DBO.[REPL_SNAPSHOT_{2}_PREPARE_INHERIT]\n" +
                "{0}END\n", padLeft, parentName, newProcName);
        }
    }
}
