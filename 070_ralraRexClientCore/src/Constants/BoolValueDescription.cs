/*
 * Wraps a bool with a fixed display text ("Да" or "Нет"), so it can be shown in lists and combo
 * boxes while comparing by the bool itself.
 */
namespace ralraRex.Client.Core.Constants;

public class BoolValueDescription
{
    private readonly bool _value;
    private readonly string _description;

    public BoolValueDescription(bool value)
    {
        _value = value;
        _description = _value ? "Да" : "Нет";
    }

    public bool Value => _value;
    public string Description => _description;

    public override string ToString()
    {
        return _description;
    }

    public override bool Equals(object obj)
    {
        // Two instances are equal when their bools match; any other object falls back to reference
        // equality.
        if (obj is BoolValueDescription description) return description._value == _value;
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        // Hashes only the bool, in line with Equals.
        return _value.GetHashCode();
    }
}
