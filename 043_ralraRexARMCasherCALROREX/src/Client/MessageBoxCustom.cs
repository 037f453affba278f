using System.Windows.Forms;

namespace ralraRex.ARMCasher_CALROREX.Client
{
	/// <summary>
	/// Takes the text to set.
	/// </summary>
	internal delegate void TextSetter(string text);
}
