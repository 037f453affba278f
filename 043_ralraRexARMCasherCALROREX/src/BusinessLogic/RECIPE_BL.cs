using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasher_CALROREX.BusinessLogic
{
    /// <summary>
    /// Рецепты льготного отпуска в базе: загрузка рецепта со строками и застрахованным, сохранение
    /// (рецепт передаётся процедуре как XML, тот же, что уходит в фонд), смена состояния, удаление
    /// и восстановление.
    /// </summary>
    public class RECIPE_BL
    {
        /// <summary>
        /// Рецепт (первая таблица), его строки (вторая) и застрахованный (третья, если есть);
        /// null, если рецепта нет.
        /// </summary>
        public RECIPE Load(Guid idRecipeGlobal, bool isCopy)
        {
            DataSet tables = Exec("USP_CALROREX_RECIPE_LOAD", command =>
            {
                command.Parameters.Add("@ID_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier).Value = idRecipeGlobal;
                command.Parameters.Add("@IS_COPY", SqlDbType.Bit).Value = isCopy;
            });
            if (tables.Tables.Count == 0)
                return null;
            List<RECIPE> list = new SqlLoaderEx<RECIPE>().GetList(tables.Tables[0]);
            if (list.Count == 0)
                return null;
            RECIPE recipe = list[0];
            if (tables.Tables.Count > 1)
                recipe.Items = new SqlLoaderEx<RECIPE_ITEM>().GetList(tables.Tables[1]);
            if (tables.Tables.Count > 2)
            {
                List<PEOPLES> peoples = new SqlLoaderEx<PEOPLES>().GetList(tables.Tables[2]);
                if (peoples.Count > 0)
                    recipe.Peoples = peoples[0];
            }
            return recipe;
        }

        public void Save(RECIPE recipe)
        {
            XmlDocument document = new XmlDocument();
            XmlNode root = Utils.AddNode(document, "XML", null);
            recipe.ToXml(root);
            Exec("USP_CALROREX_RECIPE_SAVE", command =>
            {
                command.Parameters.Add("@ID_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier).Value = recipe.ID_RECIPE_GLOBAL;
                command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = document.InnerXml;
            });
        }

        /// <summary>Новое состояние рецепта (R_SENT, R_PRINTED, R_CANCEL ...).</summary>
        public void SetRecipeState(Guid idRecipeGlobal, string state)
        {
            Exec("USP_CALROREX_RECIPE_SET_STATE", command =>
            {
                command.Parameters.Add("@ID_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier).Value = idRecipeGlobal;
                command.Parameters.Add("@DOCUMENT_STATE", SqlDbType.VarChar).Value = state;
            });
        }

        public void Delete(Guid idRecipeGlobal)
        {
            SetDeleted(idRecipeGlobal, true);
        }

        /// <summary>Отмечает рецепт удалённым (при возврате чека, проданного по рецепту).</summary>
        public void MarkDelete(Guid idRecipeGlobal)
        {
            SetDeleted(idRecipeGlobal, true);
        }

        public void Restore(Guid idRecipeGlobal)
        {
            SetDeleted(idRecipeGlobal, false);
        }

        private static void SetDeleted(Guid idRecipeGlobal, bool deleting)
        {
            Exec("USP_CALROREX_RECIPE_DEL", command =>
            {
                command.Parameters.Add("@ID_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier).Value = idRecipeGlobal;
                command.Parameters.Add("@DELETING", SqlDbType.Bit).Value = deleting;
            });
        }

        /// <summary>
        /// Товары, отпускаемые по программе страховой компании (код scompanyCode): по маске
        /// наименования (LIKE), коду или штрихкоду (LIKE), МНН; null - без этого условия;
        /// withRemains - только товары с остатком на складах кассы idCashRegister.
        /// </summary>
        public List<RECIPE_GOODS> GetRecipeGoodsList(long idCashRegister, string nameLike, string codeLike, string cMnn,
            string scompanyCode, bool withRemains)
        {
            DataSet tables = Exec("USP_CALROREX_RECIPE_GOODS_LIST", command =>
            {
                command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = idCashRegister;
                command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = (object)nameLike ?? DBNull.Value;
                command.Parameters.Add("@CODE", SqlDbType.VarChar).Value = (object)codeLike ?? DBNull.Value;
                command.Parameters.Add("@C_MNN", SqlDbType.VarChar).Value = (object)cMnn ?? DBNull.Value;
                command.Parameters.Add("@SCOMPANY_CODE", SqlDbType.VarChar).Value = (object)scompanyCode ?? DBNull.Value;
                command.Parameters.Add("@WITH_REMAINS", SqlDbType.Bit).Value = withRemains;
            });
            return tables.Tables.Count == 0 ? new List<RECIPE_GOODS>() : new SqlLoaderEx<RECIPE_GOODS>().GetList(tables.Tables[0]);
        }

        /// <summary>
        /// Партии товара idGoods (МНН cMnn) на складах кассы idCashRegister как строки рецепта,
        /// с ценой и скидкой программы страховой компании scompanyCode; barcode - только партии
        /// с этим штрихкодом (null - все).
        /// </summary>
        public List<RECIPE_ITEM> GetRecipeDetailList(long idCashRegister, long idGoods, string cMnn, string barcode,
            string scompanyCode)
        {
            DataSet tables = Exec("USP_CALROREX_RECIPE_DETAIL_LIST", command =>
            {
                command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = idCashRegister;
                command.Parameters.Add("@ID_GOODS", SqlDbType.BigInt).Value = idGoods;
                command.Parameters.Add("@C_MNN", SqlDbType.VarChar).Value = (object)cMnn ?? DBNull.Value;
                command.Parameters.Add("@BARCODE", SqlDbType.VarChar).Value = (object)barcode ?? DBNull.Value;
                command.Parameters.Add("@SCOMPANY_CODE", SqlDbType.VarChar).Value = (object)scompanyCode ?? DBNull.Value;
            });
            return tables.Tables.Count == 0 ? new List<RECIPE_ITEM>() : new SqlLoaderEx<RECIPE_ITEM>().GetList(tables.Tables[0]);
        }

        private static DataSet Exec(string procedure, Action<SqlCommand> addParameters)
        {
            DataSet tables = new DataSet();
            using (SqlConnection connection = new SqlConnection(AppConfig.ConnectionString))
            using (SqlCommand command = new SqlCommand(procedure, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                addParameters(command);
                new SqlDataAdapter(command).Fill(tables);
            }
            return tables;
        }
    }
}
