/*
 * A dictionary select control for the OKDP plugin whose text shows the selected code and name.
 */
using EP = ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client.OKDP
{
    public class OKDPSelectControl : EP.MetaPluginDictionarySelectControl
    {
        public override string Text
        {
            get => base.Text;
            set
            {
                // With a value selected, "Code - Text" replaces the given text.
                var txt = ValueIsNullOrEmpty(Value) ? value : $"{Value.Code} - {Value.Text}";
                base.Text = txt;
            }
        }
        public override string PluginMnemocode => "OKDP";
    }

}
