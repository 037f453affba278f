namespace ralraRex.ARMCasher
{
    /// <summary>
    /// События бизнес-логики под именем ralraRex.ARMCasher.BusinessLogicEvents: тот же объект,
    /// что ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents.Instance.
    /// </summary>
    public static class BusinessLogicEvents
    {
        public static ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents Instance
        {
            get { return ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents.Instance; }
        }
    }
}
