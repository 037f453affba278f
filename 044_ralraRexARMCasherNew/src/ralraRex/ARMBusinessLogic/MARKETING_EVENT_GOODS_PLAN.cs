using System;

namespace ralraRex.ARMBusinessLogic.Caches.MarketContractCaches
{
    /// <summary>
    /// Товар действующего мероприятия ФД для аптеки (GARRONEX_MARKETING_EVENT_GOODS_PLAN): тип
    /// мероприятия, товар, сообщение для кассира, мероприятие и план аптеки.
    /// </summary>
    public class MARKETING_EVENT_GOODS_PLAN
    {
        public GarroNexEventType ID_EVENT_TYPE { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public string MESSAGE { get; set; }

        public MARKETING_EVENT Event { get; set; }

        public MARKETING_EVENT_PLAN_DEPARTMENT EventPlanDepartment { get; set; }
    }

    /// <summary>Мероприятие ФД (GARRONEX_MARKETING_EVENT): сроки.</summary>
    public class MARKETING_EVENT
    {
        public DateTime DATE_FROM { get; set; }

        public DateTime DATE_TO { get; set; }
    }

    /// <summary>План аптеки по товару мероприятия (GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT).</summary>
    public class MARKETING_EVENT_PLAN_DEPARTMENT
    {
        public int QUANTITY_PLAN_PROVISOR { get; set; }
    }
}
