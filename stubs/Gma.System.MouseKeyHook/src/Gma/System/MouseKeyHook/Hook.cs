// Stand-in for MouseKeyHook's Hook: AppEvents() gives the keyboard and mouse events of this application.
namespace Gma.System.MouseKeyHook
{
    public static class Hook
    {
        public static IKeyboardMouseEvents AppEvents()
        {
            return new AppEventsHook();
        }
    }
}
