/*
 * Writes retail sales of electronic recipes to the database, reads them back and updates their
 * processing status, each through a stored procedure run by MultiServerBL on the caller's server
 * type. RetailRecipeSaleSave normalizes the recipe identifiers, builds one XML document from the
 * recipe, its items, cheque item links and internet-order benefit data, and passes it as a single
 * NText parameter. GetRetailRecipeSaled returns sales for a date range and exported flag as a
 * DataSet. Enum values are sent in their database-stored form from
 * EnumDescription.GetEnumDbStoreValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Core;
using ralraRex.MetaData.Core;
using ralraRex.RecipeAPI.Server.Entities;
using ralraRex.RecipeAPI.Server.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;
using System.Data.SqlClient;
using System.Xml;
using System.Data;
using ralraRex.Common.EnumConverters;

namespace ralraRex.RecipeAPI.Server {
    public class RecipeAPI_BL {
        /// <summary>
        /// Сохранение реализованного в рознице рецепта
        /// </summary>
        /// <param name="argument">Аргументы релизации рецепта <see cref="RetailRecipeSaleSaveArgument"/></param>
        /// <param name="serverType">Тип сервера, на котором выполняется запрос</param>
        /// <exception cref="ArgumentNullException"><paramref name="argument"/> == null</exception>
        public void RetailRecipeSaleSave(RetailRecipeSaleSaveArgument argument, ServerType serverType) {
            // Checked before any field is read, since every later step dereferences argument.
            if(argument == null) {
                throw new ArgumentNullException("argument");
            }

            string requestId = argument.RequestId;
            var retailRecipe = argument.RetailRecipe;
            var recipeSale2ChequeItems = argument.RecipeSale2ChequeItems;
            bool isPCExported = argument.IsPCExported;
            var recipeType = argument.RecipeType;
            var idContractorGlobal = argument.IdContractorGlobal;
            var idExtContractorGlobal = argument.IdExtContractorGlobal;
            var recipeReleaseType = argument.RecipeReleaseType;
            var recipeSaleAdInfoColl = argument.RecipeSaleInfoFromInternetOrder;
            var recipeReleaseStatusInfo = argument.RecipeReleaseStatusInfo;

            // Runs before CreateXml so the XML carries normalized identifiers: an unparseable
            // RecipeGuid becomes a fresh GUID and an unparseable PrescribingGuid becomes
            // Guid.Empty; a null RetailRecipe throws ArgumentNullException here.
            RecipeApiServerUtils.NormalRecipe(retailRecipe);

            //Формирование XML-документа для выполнения хранимой процедуры
            var doc = new XmlDocument();
            // The root holds one recipe node built by the recipe itself; every later node goes
            // under it or under its item nodes.
            var rootNode = Utils.AddNode(doc, "XML");
            var recipeNode = retailRecipe.CreateXml(rootNode);

            // The exported flag is written as 1 or 0 at recipe level; items may get their own copy
            // below.
            Utils.AddNode(recipeNode, "IS_PC_EXPORTED", isPCExported ? 1 : 0);
            Utils.AddNode(recipeNode, "REQUEST_ID", requestId);
            // Enum members are written by their database value, not by name; release type and
            // status use the same conversion.
            var strRecipeType = EnumDescription.GetEnumDbStoreValue<int>(typeof(RetailRecipeType), (int) recipeType);
            Utils.AddNode(recipeNode, "RECIPE_TYPE", strRecipeType);
            // Contractor identifiers are optional, and an unset one leaves no node at all.
            if(idContractorGlobal.HasValue) {
                Utils.AddNode(recipeNode, "ID_CONTRACTOR_GLOBAL", idContractorGlobal.Value);
            }
            if(idExtContractorGlobal.HasValue) {
                Utils.AddNode(recipeNode, "ID_EXT_CONTRACTOR_GLOBAL", idExtContractorGlobal.Value);
            }
            var strRecipeReleaseType = EnumDescription.GetEnumDbStoreValue<int>(typeof(RetailRecipeReleaseType), (int)recipeReleaseType);
            Utils.AddNode(recipeNode, "RECIPE_RELEASE_TYPE", strRecipeReleaseType);

            // A missing status falls back to the constructor default, NotReleased with no error,
            // so RELEASE_STATUS is always written.
            if(recipeReleaseStatusInfo == null) {
                recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo();
            }
            var releaseStatus = recipeReleaseStatusInfo.ReleaseStatus;
            var releaseError = recipeReleaseStatusInfo.ReleaseError;
            var strReleaseStatus = EnumDescription.GetEnumDbStoreValue<int>(typeof(RetailRecipeReleaseStatus), (int) releaseStatus);
            Utils.AddNode(recipeNode, "RELEASE_STATUS", strReleaseStatus);
            if(!string.IsNullOrEmpty(releaseError)) {
                Utils.AddNode(recipeNode, "RELEASE_ERROR", releaseError);
            }

            // Each item gets its own node, and both lookups below are keyed by that item's
            // ItemGuid.
            foreach(IERecipeItem erecipeItem in retailRecipe.Items) {
                XmlNode erecipeItemNode = erecipeItem.CreateXml(recipeNode);
                var itemGuid = erecipeItem.ItemGuid;
                AdditionInfoFromInternetOrder recipeSaleAdInfo;
                // Internet-order data is attached only to items found in the dictionary, and each
                // nullable field adds a node only when set: RECIPE_BENEFIT_ID goes to
                // GOODS_CODE_CODE, RECIPE_PACKING to GOODS_CODE_PACKAGE_SIZE,
                // RECIPE_BENEFIT_AMOUNT to BENEFIT_AMOUNT. A null dictionary skips this for all
                // items.
                if(recipeSaleAdInfoColl != null && recipeSaleAdInfoColl.TryGetValue(itemGuid, out recipeSaleAdInfo)) {
                    long? recipeBenefitId = recipeSaleAdInfo.RECIPE_BENEFIT_ID;
                    int? recipePacking = recipeSaleAdInfo.RECIPE_PACKING;
                    decimal? recipeBenefitAmount = recipeSaleAdInfo.RECIPE_BENEFIT_AMOUNT;
                    if(recipeBenefitId.HasValue) {
                        Utils.AddNode(erecipeItemNode, "GOODS_CODE_CODE", recipeBenefitId.Value);
                    }
                    if(recipePacking.HasValue) {
                        Utils.AddNode(erecipeItemNode, "GOODS_CODE_PACKAGE_SIZE", recipePacking.Value);
                    }
                    if(recipeBenefitAmount.HasValue) {
                        Utils.AddNode(erecipeItemNode, "BENEFIT_AMOUNT", recipeBenefitAmount.Value);
                    }
                }

                // Without a cheque map no item gets an IS_PC_EXPORTED node. With one, a mapped
                // item gets the request's flag and one ID_CHEQUE_ITEM_GLOBAL per linked cheque
                // item, and an unmapped item gets 0. For example, map {A: [g1, g2]} with
                // isPCExported true gives item A flag 1 and two cheque GUIDs, and item B flag 0.
                if(recipeSale2ChequeItems != null) {
                    List<Guid> chequeItemGuids; 
                    if(recipeSale2ChequeItems.TryGetValue(itemGuid, out chequeItemGuids)) {
                        Utils.AddNode(erecipeItemNode, "IS_PC_EXPORTED", isPCExported ? 1 : 0);
                        // An empty GUID list still produces an empty CHEQUE_ITEM node.
                        var chequeItemNode = Utils.AddNode(erecipeItemNode, "CHEQUE_ITEM");
                        foreach(var chequeItemGuid in chequeItemGuids) {
                            Utils.AddNode(chequeItemNode, "ID_CHEQUE_ITEM_GLOBAL", chequeItemGuid);
                        }
                    }
                    else {
                        Utils.AddNode(erecipeItemNode, "IS_PC_EXPORTED", 0);
                    }

                }
            }

            // The whole document travels as one NText string, so recipe, items and links are sent
            // in a single call.
            var command = new SqlCommand("USP_RETAIL_RECIPE_SALE_SAVE");
            command.Parameters.Add(new SqlParameter("@XML_DATA", SqlDbType.NText)).Value = doc.InnerXml;
            command.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref command, serverType);
        }

        /// <summary>
        /// Получает данные о реализованных рецептах за период <paramref name="dtChequeFrom"/> - <paramref name="dtChequeTo"/>, отфильтрованные по признаку <paramref name="isPCExported"/>.
        /// </summary>
        /// <param name="dtChequeFrom">Дата начала периода</param>
        /// <param name="dtChequeTo">Дата конца периода. Фильтрация по: DOC_DATE &lt; <paramref name="dtChequeTo"/> Объяснение: Если мы выгружаем данные за день 1 января 2014 года, то нам надо ПЦВ дату конца периода 2 января 2014 года в 00 часов 00 минут 00 секунд. Тогда будут выгружены данные за 1 января. Исправление описано в Task 50683</param>
        /// <param name="isPCExported">True - если данные за период экспортированы или False - проэкспортированы</param>
        /// <param name="serverType">Тип сервера, на котором выполняется запрос к БД</param>
        public DataSet GetRetailRecipeSaled(DateTime dtChequeFrom, DateTime dtChequeTo, Boolean isPCExported, ServerType serverType) {
            // Dates and flag are passed as given, with no check that dtChequeFrom precedes
            // dtChequeTo; the bit parameter receives 1 or 0.
            var sqlCommand = new SqlCommand("USP_GET_RETAIL_RECIPE_SALE");
            sqlCommand.Parameters.Add(new SqlParameter("@IS_PC_EXPORTED", SqlDbType.Bit)).Value = isPCExported ? 1 : 0;
            sqlCommand.Parameters.Add(new SqlParameter("@DATE_FROM", SqlDbType.DateTime)).Value = dtChequeFrom;
            sqlCommand.Parameters.Add(new SqlParameter("@DATE_TO", SqlDbType.DateTime)).Value = dtChequeTo;

            sqlCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = MultiServerBL.RunSqlCommand(ref sqlCommand, serverType);

            return ds;
        }
        
        /// <summary>
        /// Установка статуса обработки ЭР, а также при необходимости - причины ошибки
        /// </summary>
        /// <param name="recipeGuid">Идентификатор ЭР (RETAIL_RECIPE.ID_RETAIL_RECIPE_GLOBAL)</param>
        /// <param name="recipeReleaseStatusInfo">Информация о статусе ЭР <see cref="RetailRecipeReleaseStatusInfo"/></param>
        /// <param name="serverType">Тип сервера, на котором выполняется запрос к БД</param>
        /// <exception cref="ArgumentNullException"><paramref name="recipeReleaseStatusInfo"/> == null</exception>
        public void SetRetailRecipeReleaseStatus(Guid recipeGuid, RetailRecipeReleaseStatusInfo recipeReleaseStatusInfo, ServerType serverType) {
            // Unlike RetailRecipeSaleSave, which substitutes the default status for null, this
            // method requires a status object.
            if (recipeReleaseStatusInfo == null) {
                throw new ArgumentNullException("recipeReleaseStatusInfo");
            }

            var sqlCommand = new SqlCommand("USP_SET_RETAIL_RECIPE_RELEASE_STATUS");
            sqlCommand.CommandType = CommandType.StoredProcedure;
            var parameters = sqlCommand.Parameters;
            parameters.Add(new SqlParameter("@ID_RETAIL_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier)).Value = recipeGuid;

            var releaseStatus = recipeReleaseStatusInfo.ReleaseStatus;
            // The status goes as NVarChar text from the same database-value conversion used for
            // the RELEASE_STATUS node when saving.
            var strReleaseStatus = EnumDescription.GetEnumDbStoreValue<int>(typeof(RetailRecipeReleaseStatus), (int) releaseStatus);
            parameters.Add(new SqlParameter("@RELEASE_STATUS", SqlDbType.NVarChar)).Value = strReleaseStatus;

            var releaseError = recipeReleaseStatusInfo.ReleaseError;
            // With a null or empty error the @RELEASE_ERROR parameter is left out of the command
            // altogether.
            if(!string.IsNullOrEmpty(releaseError)) {
                parameters.Add(new SqlParameter("@RELEASE_ERROR", SqlDbType.NVarChar)).Value = releaseError;
            }

            // Any result of the call is discarded.
            MultiServerBL.RunSqlCommand(ref sqlCommand, serverType);
        }
    }
}
