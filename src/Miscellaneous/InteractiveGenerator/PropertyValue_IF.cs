namespace Vector.CANalyzer.Miscellaneous.InteractiveGenerator
{
    /// <summary>
    /// A property is a numeric key paired with a signed 64-bit value.
    /// </summary>
    public interface IPropertyValue
    {
        uint Key { get; }

        long Value { get; }
    }
}
