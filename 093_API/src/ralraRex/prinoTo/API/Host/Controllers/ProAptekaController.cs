/*
 * Web API controller that passes uploaded integration data, such as discount lists, assortment
 * plans, reference lists like departments and companies, marketing records and photos, to
 * ProAptekaBl save or upload methods. It returns their PrinoToApiResponse unchanged, and
 * UploadGoodsCategory is the only action that edits that response first. OpenSession and
 * CloseSession call the same business class with IntegrationType.Default and a separate session
 * timeout. GetRootLot uses LOT_BL and returns a LOT entity rather than a response wrapper. The
 * controller holds no fields, so requests share no state through it, and it enforces no order
 * between session calls and uploads.
 */
using ralraRex.prinoTo.API.DAL;
using ralraRex.prinoTo.API.Models;
using ralraRex.prinoTo.API.SymeVan.DAL;
using ralraRex.Server.Core;
using ProAptekaEntity;
using ProAptekaEntity.v2;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Web.Http;

namespace ralraRex.prinoTo.API.Host.Controllers
{
    /// <summary>
    /// Each action builds a new ProAptekaBl per request and takes its command timeout from an
    /// appSettings key named after the action. Every failure is logged and reduced to
    /// PrinoToApiResponse(false), so the details appear only in the log; GetRootLot is the one
    /// exception.
    /// </summary>
    public class ProAptekaController : ApiController
    {
        /// <summary>
        /// The list is read from the request body, as Web API binds complex parameters, and reaches
        /// SaveCompensatedDiscountItemList with no null or empty check in this action.
        /// </summary>
        [HttpPost]
        public PrinoToApiResponse UploadCompensatedDiscountItemList(List<CompensatedDiscountItem> discountItemList)
        {
            try
            {
                // The default applies only when the key is absent: no key gives 30 and a value of
                // "45" gives 45. A value such as "abc" makes int.Parse throw inside the try, so
                // the request ends as PrinoToApiResponse(false) before anything is saved.
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadCompensatedDiscountItemListCommandTimeout"] ?? "30") };
                // The business layer's response is returned unchanged, including its messages;
                // only thrown exceptions are turned into the generic failure here.
                return proAptekaBl.SaveCompensatedDiscountItemList(discountItemList);
            }
            catch (Exception ex)
            {
                // The label is written as its own entry just before the exception entry, so the
                // two are read as a pair in the log.
                Logger.Error("Ошибка UploadConpensatedDiscountItemList:");
                Logger.Error(ex);

                // A configuration parse error and a failure inside the save both end in this same
                // value, so the caller cannot tell them apart.
                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadCompensatedDiscountList(List<CompensatedDiscount> discountList)
        {
            try
            {
                // This action has its own key, so the discount-list upload can be tuned separately
                // from the item-list upload, even though both default to 30.
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadCompensatedDiscountListCommandTimeout"] ?? "30") };
                return proAptekaBl.SaveCompensatedDiscountList(discountList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadConpensatedDiscountList:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadCompensatedDiscountSingle(CompensatedDiscount discount)
        {
            // The single discount is wrapped in a one-element list so it goes through the same
            // SaveCompensatedDiscountList path as the list action. A null body gives a list
            // holding one null, which is passed on as is.
            var discountList = new List<CompensatedDiscount>(1) { discount };
            try
            {
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadCompensatedDiscountSingleCommandTimeout"] ?? "30") };
                return proAptekaBl.SaveCompensatedDiscountList(discountList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadConpensatedDiscountSingle:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse CommitCompensatedDiscountSingle(int discountId)
        {
            try
            {
                // discountId is a simple type, so Web API binds it from the query string rather
                // than the body, even though the action is a POST.
                var bl = new ProAptekaBl() { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["CommitCompensatedDiscountSingleCommandTimeout"] ?? "30") };
                // Commits one discount by its id; how that id relates to earlier uploads is
                // decided inside CommitCompensatedDiscount.
                return bl.CommitCompensatedDiscount(discountId);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка CommitConpensatedDiscountSingle:");
                Logger.Error(ex);
                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadAssortmentPlan(MarketingAssortmentPlanEx assortmentPlan)
        {
            try
            {
                // Unlike UploadCompensatedDiscountSingle, the single plan object is passed
                // straight to UploadAssortmentPlan without being wrapped in a list.
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadAssortmentPlanCommandTimeout"] ?? "30") };
                return proAptekaBl.UploadAssortmentPlan(assortmentPlan);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadAssortmentPlan:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadOptimalPrice(List<MarketingAssortmentPlanOptimalPrice> optimalPrices)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadOptimalPriceCommandTimeout"] ?? "30") };
                return bl.UploadOptimalPrice(optimalPrices);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadOptimalPrice:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadDepartment(List<Department> departmentList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadDepartmentCommandTimeout"] ?? "30") };
                return bl.SaveDepartment(departmentList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadDepartment:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadCompany(List<ProAptekaEntity.v2.Company> companyList)
        {
            try
            {
                // The parameter type is written with its full ProAptekaEntity.v2 namespace because
                // both ProAptekaEntity and ProAptekaEntity.v2 are imported, which fixes it to the
                // v2 type.
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadCompanyCommandTimeout"] ?? "30") };
                return bl.SaveCompany(companyList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadCompany:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadDistributor(List<Distributor> distributorList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadDistributorCommandTimeout"] ?? "30") };
                return bl.SaveDistributor(distributorList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadDistributor:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadMarketingContract(List<MarketingContract> marketingContractList)
        {
            try
            {
                // Marketing contract, fact marketing and marketing event uploads default to 60
                // rather than 30 when their key is missing.
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingContractCommandTimeout"] ?? "60") };
                return bl.SaveMarketingContract(marketingContractList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingContract:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadFactMarketing(List<FactMarketing> factMarketingList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadFactMarketingCommandTimeout"] ?? "60") };
                return bl.SaveFactMarketing(factMarketingList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadFactMarketing:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadMarketingEvent(List<MarketingEvent> marketingEventList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingEventCommandTimeout"] ?? "60") };
                return bl.SaveMarketingEvent(marketingEventList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingEvent:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadFacingPlace(List<FacingPlace> facingPlaceList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadFacingPlaceCommandTimeout"] ?? "30") };
                return bl.SaveFacingPlace(facingPlaceList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadFacingPlace:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }
        [HttpPost]
        public PrinoToApiResponse UploadGoodsCategory(List<GoodsCategory> goodsCategoryList)
        {
            try
            {
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadGoodsCategoryCommandTimeout"] ?? "60") };
                var response = proAptekaBl.SaveGoodsClassifier(goodsCategoryList);
                // Find returns only the first message with code 50018 marked Warning, so if
                // several are present only that one is downgraded. A null Messages list would
                // throw here and end as PrinoToApiResponse(false).
                var item = response.Messages.Find(x => x.Code == 50018 && x.MessageType == MessageType.Warning);
                if (item != null)
                {
                    // The message object is changed in place inside response.Messages, so the
                    // caller receives the downgraded type in the same response that is returned
                    // below.
                    item.MessageType = MessageType.Information;
                }
                // This runs after the downgrade, so ErrorLogger receives the list with that 50018
                // message already marked Information, together with every other message as
                // returned.
                ErrorLogger.Log(50017, response.Messages);
                return response;
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadGoodsCategory:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpGet]
        public PrinoToApiResponse SetAnalogGroupOptions(int flag)
        {
            try
            {
                // The action is registered for GET, and flag is taken from the query string and
                // handed to SaveAnalogGroupOptions unchanged; its timeout defaults to 60.
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["SetAnalogGroupOptionsCommandTimeout"] ?? "60") };
                var response = proAptekaBl.SaveAnalogGroupOptions(flag);
                return response;
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка SetAnalogGroupOptions:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadBonusUnit(List<BonusUnit> bonusUnitList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadBonusUnitCommandTimeout"] ?? "30") };
                return bl.SaveBonusUnit(bonusUnitList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadBonusUnit:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadMarketingActualGoods(MarketingActualGoodsEx marketingActualGoodsEx)
        {
            try
            {
                // The single object is put in a new list because SaveMarketingActualGoods takes a
                // list; a null body still gives a one-item list.
                var list = new List<MarketingActualGoodsEx>();
                list.Add(marketingActualGoodsEx);

                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingActualGoodsCommandTimeout"] ?? "30") };
                return proAptekaBl.SaveMarketingActualGoods(list);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingActualGoods:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadMarketingKeyPhraseType(List<MarketingKeyPhraseType> marketingKeyPhraseTypeList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingKeyPhraseTypeCommandTimeout"] ?? "30") };
                return bl.SaveMarketingKeyPhraseType(marketingKeyPhraseTypeList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingKeyPhraseType:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadMarketingKeyPhrase(List<MarketingKeyPhrase> marketingKeyPhraseList)
        {
            try
            {
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingKeyPhraseCommandTimeout"] ?? "30") };
                return bl.SaveMarketingKeyPhrase(marketingKeyPhraseList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingKeyPhrase:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadPromotionSingle(Promotion promotion)
        {
            try
            {
                // SavePromotion takes the single promotion directly, so no list wrapping is needed
                // here.
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadPromotionSingleCommandTimeout"] ?? "30") };
                return proAptekaBl.SavePromotion(promotion);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadPromotionSingle:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadMarketingEventPlanDepartment(List<MarketingEventPlanDepartment> marketingEventPlanDepartmentList)
        {
            try
            {
                // The plan-department upload defaults to 60 when its key is missing.
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingEventPlanDepartmentCommandTimeout"] ?? "60") };
                return bl.SaveMarketingEventPlanDepartment(marketingEventPlanDepartmentList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingEventPlanDepartment:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse UploadProductPhotos(List<MarketingEventProductPhoto> productPhotos)
        {
            try
            {
                // Product photos default to 30, while UploadMarketingEventPlanPhoto defaults to
                // 60.
                var proAptekaBl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadProductPhotosCommandTimeout"] ?? "30") };
                return proAptekaBl.UploadProductPhotos(productPhotos);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadProductPhotos:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        [HttpPost]
        public PrinoToApiResponse OpenSession()
        {
            try
            {
                // Session actions set SessionOperationCommandTimeout instead of
                // IntegrationMessageCommandTimeout, so only the session timeout is configured on
                // this instance. Both session actions pass IntegrationType.Default.
                var proAptekaBl = new ProAptekaBl { SessionOperationCommandTimeout = int.Parse(ConfigurationManager.AppSettings["OpenSessionCommandTimeout"] ?? "30") };
                return proAptekaBl.OpenSession(IntegrationType.Default);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка OpenSession:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        /// <summary>
        /// Отправка на сервер признака закрытия текущей сессии
        /// </summary>
        /// <returns> Результат отправки </returns>
        [HttpPost]
        public PrinoToApiResponse CloseSession()
        {
            try
            {
                // At 180, CloseSession has the largest default timeout of any action in this
                // controller.
                var proAptekaBl = new ProAptekaBl { SessionOperationCommandTimeout = int.Parse(ConfigurationManager.AppSettings["CloseSessionCommandTimeout"] ?? "180") };
                return proAptekaBl.CloseSession(IntegrationType.Default);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка CloseSession:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }

        /// <summary>
        /// Получить корневой лот
        /// </summary>
        /// <returns> Корневой лот </returns>
        [HttpGet]
        public LOT GetRootLot([FromUri] Guid idLot)
        {
            try
            {
                // The requested id is logged before any lookup, so a request that later fails
                // still leaves a record of which lot was asked for.
                Logger.Info(string.Format("Поиск НДС для лота '{0}'", idLot));

                var bl = new LOT_BL();
                // The requested id is first resolved to its root lot id, and Load receives that
                // root id, not the requested one. The log entries below still show the requested
                // id.
                var lotId = bl.GetRootLotId(idLot);
                var lot = bl.Load(lotId);

                // A lot that cannot be found is not treated as an error: an Info entry is written
                // and null is returned to the caller.
                if (lot == null)
                {
                    Logger.Info(string.Format("Лот '{0}' не найден", idLot));
                }
                else
                {
                    // VAT_SUP is written with a percent sign after it, so a value of 20 appears in
                    // the log as "20%".
                    Logger.Info(string.Format("Для лота '{0}' найден НДС {1}%", idLot, lot.VAT_SUP));
                }

                return lot;
            }
            catch (Exception e)
            {
                // Unlike the other actions, this one writes no label entry before the exception.
                Logger.Error(e);

                // Unlike every other action here, this one rethrows instead of returning
                // PrinoToApiResponse(false), so the caller gets a Web API error response.
                // Rethrowing with a bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Импорт фотографий
        /// </summary>
        /// <param name="marketingEventPlanPhotoList"> </param>
        /// <returns> Результат отправки </returns>
        [HttpPost]
        public PrinoToApiResponse UploadMarketingEventPlanPhoto(List<MarketingEventPlanPhoto> marketingEventPlanPhotoList)
        {
            try
            {
                // The photo-plan upload defaults to 60 when its key is missing.
                var bl = new ProAptekaBl { IntegrationMessageCommandTimeout = int.Parse(ConfigurationManager.AppSettings["UploadMarketingEventPlanPhotoCommandTimeout"] ?? "60") };
                return bl.SaveMarketingEventPlanPhoto(marketingEventPlanPhotoList);
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка UploadMarketingEventPlanPhoto:");
                Logger.Error(ex);

                return new PrinoToApiResponse(false);
            }
        }
    }
}
