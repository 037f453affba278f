/*
 * Lists the kinds of data an integration message can carry. No member has an explicit value, so
 * each one's number is its position, and inserting a member shifts every later one.
 */
namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Вид данных в интеграционном сообщении
    /// </summary>
    public enum IntegrationEntity
    {
        AnalogGroupOptions,
        AssortmentPlan,
        BonusUnit,
        Company,
        CompensatedDiscount,
        Department,
        Distributor,
        FacingPlace,
        FactMarketing,
        GoodsClassifier,
        MarketingActualGoods,
        MarketingContract,
        MarketingEvent,
        MarketingEventPlanDepartment,
        MarketingEventPlanPhoto,
        MarketingKeyPhrase,
        MarketingKeyPhraseType,
        OptimalPrice,
        Promotion
    }
}
