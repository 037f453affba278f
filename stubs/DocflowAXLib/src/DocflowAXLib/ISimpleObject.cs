// Stand-in for the SBIS DocflowAX library's ISimpleObject: named string values, objects and object lists.
namespace DocflowAXLib
{
    public interface ISimpleObject
    {
        string Read(string name);

        SimpleObject ReadObject(string name);

        SimpleObjectList ReadObjectList(string name);

        void Write(string name, string value);

        void WriteObject(string name, SimpleObject value);

        void WriteObjectList(string name, SimpleObjectList value);
    }
}
