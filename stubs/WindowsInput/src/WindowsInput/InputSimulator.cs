// Stand-in for InputSimulator's InputSimulator: the entry to the simulated keyboard.
namespace WindowsInput
{
    public class InputSimulator
    {
        public InputSimulator()
        {
            Keyboard = new KeyboardSimulator();
        }

        public KeyboardSimulator Keyboard { get; private set; }
    }
}
