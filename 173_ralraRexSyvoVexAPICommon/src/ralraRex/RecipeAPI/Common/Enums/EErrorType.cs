/*
 * Message types whose names ProcessDesc.Type is compared against.
 */
namespace ralraRex.RecipeAPI.Common.Enums
{
    public enum EErrorType
    {
        INF,
        WRN,
        ERR
    }
}
