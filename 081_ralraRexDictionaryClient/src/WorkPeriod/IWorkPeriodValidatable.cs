/*
 * Members that expose an operation date and a modifier Guid for work-period checks.
 */
namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public interface IWorkPeriodValidatable
    {
        System.DateTime DateOp { get; }
        System.Guid IdModifier { get; }
    }
}
