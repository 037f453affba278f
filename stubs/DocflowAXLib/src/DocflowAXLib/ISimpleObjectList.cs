// Stand-in for the SBIS DocflowAX library's ISimpleObjectList: SimpleObjects read back by index.
namespace DocflowAXLib
{
    public interface ISimpleObjectList
    {
        int Add(SimpleObject value_in);

        SimpleObject At(int item_index_in);

        int count { get; }
    }
}
