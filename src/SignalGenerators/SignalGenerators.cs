// Empty declarations of the signal generator types that the interactive generator
// contract names. They belong to another part of the product; no line of this
// library uses a member of them.
namespace Vector.CANalyzer.SignalGenerators
{
    public interface ISignalGenerator
    {
    }

    public interface ISignalExtractor
    {
    }

    /// <summary>
    /// An enum with no members still has 0 as its default value.
    /// </summary>
    public enum GeneratorType
    {
    }

    public class EditPoint
    {
    }

    public class UserDefinedConfigInfo
    {
    }

    public class ApplicationChannel
    {
    }
}
