namespace Vector.CANalyzer.Miscellaneous.InteractiveGenerator
{
    public enum VPropertyType : uint
    {
        /// <summary>
        /// Zero means unset. MessagePayload and MessageProperties follow implicitly as 1 and 2.
        /// </summary>
        InvalidPropertyType = 0,
        MessagePayload,
        MessageProperties
    }
}
