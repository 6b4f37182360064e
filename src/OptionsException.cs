/*
 * Exception types for option errors; both derive from ArgumentException, and OptionsExitException
 * passes no message of its own.
 */
namespace Sofa.CliArguments;

public class OptionsException : ArgumentException
{
    public OptionsException(string message) : base(message) { }
}

public class OptionsExitException : OptionsException
{
    public OptionsExitException() : base(null) { }
}
