/*
 * Lists the dictionary kinds; their names are used as DICT_TYPE values.
 */
namespace ExtRefSystemExport.BusinessObjects
{
    public enum DictType
    {
        GOODS,
        CONTRACTOR,
        STORE
    }
}
