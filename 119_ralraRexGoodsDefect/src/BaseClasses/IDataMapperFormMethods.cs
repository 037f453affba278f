/*
 * Declares four parameterless form members; only ValidateObject returns a value, a bool.
 */
namespace ralraRex.GoodsDefect.BaseClasses
{
    public interface IDataMapperFormMethods
    {
        void Control2Object();
        void Object2Control();
        bool ValidateObject();
        void SetControlsState();
    }
}
