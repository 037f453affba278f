/*
 * Holds one mutable pair of strings, a key and a value, both set by the constructor.
 */
namespace ralraRex.Controls.Controls
{
    /// <summary>
    /// ePlus中的对偶类型
    /// </summary>
    public class PairValue
    {
        public string Key;
        public string Value;
        public PairValue(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
