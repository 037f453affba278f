using System;
using System.Collections.Generic;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Server
{
    /// <summary>
    /// Reads a scenario step's condition: the group of the id with its nested groups (ID_PARENT),
    /// their expressions and the expressions' parameters (tables LABEL_PRINT_COND,
    /// LABEL_PRINT_COND_EXPR, LABEL_PRINT_COND_EXPR_PARAM), the shape ToXml writes.
    /// </summary>
    public class LABEL_PRINT_COND_BL
    {
        private const string TreeCte =
            "WITH TREE AS (SELECT * FROM LABEL_PRINT_COND WHERE ID_LABEL_PRINT_COND = {0} " +
            "UNION ALL SELECT C.* FROM LABEL_PRINT_COND C JOIN TREE T ON C.ID_PARENT = T.ID_LABEL_PRINT_COND) ";

        private readonly DataService_BL dataService;

        public LABEL_PRINT_COND_BL()
            : this(null)
        {
        }

        public LABEL_PRINT_COND_BL(string connectionString)
        {
            dataService = new DataService_BL(connectionString);
        }

        /// <summary>
        /// The condition of the id with all its parts; null for Guid.Empty or an unknown id (a
        /// step without a condition).
        /// </summary>
        public LABEL_PRINT_COND Load(Guid id)
        {
            if (id == Guid.Empty)
            {
                return null;
            }
            var conditions = new SqlLoader<LABEL_PRINT_COND>(dataService).GetList(TreeCte + "SELECT * FROM TREE", id);
            var expressions = new SqlLoader<LABEL_PRINT_COND_EXPR>(dataService).GetList(
                TreeCte + "SELECT E.* FROM LABEL_PRINT_COND_EXPR E JOIN TREE T ON E.ID_LABEL_PRINT_COND = T.ID_LABEL_PRINT_COND", id);
            var parameters = new SqlLoader<LABEL_PRINT_COND_EXPR_PARAM>(dataService).GetList(
                TreeCte + "SELECT P.*, GOODS_GROUP_NAME = GG.NAME FROM LABEL_PRINT_COND_EXPR_PARAM P " +
                "JOIN LABEL_PRINT_COND_EXPR E ON E.ID_LABEL_PRINT_COND_EXPR = P.ID_LABEL_PRINT_COND_EXPR " +
                "JOIN TREE T ON E.ID_LABEL_PRINT_COND = T.ID_LABEL_PRINT_COND " +
                "LEFT JOIN GOODS_GROUP GG ON GG.ID_GOODS_GROUP_GLOBAL = P.VALUE_UNIQUE", id);
            return Build(id, conditions, expressions, parameters);
        }

        /// <summary>
        /// Puts the rows together: each parameter under its expression, each expression under its
        /// group, each group under its parent; returns the group of the id.
        /// </summary>
        public static LABEL_PRINT_COND Build(Guid id, List<LABEL_PRINT_COND> conditions,
            List<LABEL_PRINT_COND_EXPR> expressions, List<LABEL_PRINT_COND_EXPR_PARAM> parameters)
        {
            var exprById = new Dictionary<Guid, LABEL_PRINT_COND_EXPR>();
            foreach (var expr in expressions)
            {
                exprById[expr.ID_LABEL_PRINT_COND_EXPR] = expr;
            }
            foreach (var param in parameters)
            {
                LABEL_PRINT_COND_EXPR expr;
                if (exprById.TryGetValue(param.ID_LABEL_PRINT_COND_EXPR, out expr))
                {
                    expr.Values.Add(param);
                }
            }
            var condById = new Dictionary<Guid, LABEL_PRINT_COND>();
            foreach (var cond in conditions)
            {
                condById[cond.ID_LABEL_PRINT_COND] = cond;
            }
            foreach (var expr in expressions)
            {
                LABEL_PRINT_COND cond;
                if (condById.TryGetValue(expr.ID_LABEL_PRINT_COND, out cond))
                {
                    cond.Expressions.Add(expr);
                }
            }
            LABEL_PRINT_COND root = null;
            foreach (var cond in conditions)
            {
                LABEL_PRINT_COND parent;
                if (cond.ID_LABEL_PRINT_COND == id)
                {
                    root = cond;
                }
                else if (condById.TryGetValue(cond.ID_PARENT, out parent))
                {
                    parent.Conditions.Add(cond);
                }
            }
            return root;
        }
    }
}
