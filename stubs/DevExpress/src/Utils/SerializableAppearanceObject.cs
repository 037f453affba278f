// Stand-in for DevExpress.Utils.SerializableAppearanceObject: an appearance that designers store.
namespace DevExpress.Utils
{
    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
