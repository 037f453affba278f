/*
 * Delegate shapes for turning a value of type T into a string and back.
 */
namespace ralraRex.Common.EnumConverters
{
	public delegate T EnumFromStringDelegate<T>(string value);
	public delegate string EnumToStringDelegate<T>(T value);
}
