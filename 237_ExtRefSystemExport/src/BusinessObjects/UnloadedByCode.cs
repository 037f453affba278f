/*
 * Lists the choices for unloading by code: MaxCode or AllCode.
 */
namespace ExtRefSystemExport.BusinessObjects
{
    public enum UnloadedByCode
    {
        MaxCode, AllCode
    }
}
