/*
 * Holds command-line arguments as an array and converts them to and from a single string, quoting
 * any argument that contains a space; for example, {"-f", "a b"} reads back as -f "a b", and
 * setting null gives no arguments.
 */
using Sofa.CliArguments.Util;

namespace Sofa.CliArguments;

public class Arguments
{
    public string[] AsArray
    {
        get => args;
        set => args = value;
    }

    public string AsString
    {
        get => string.Join(" ", args.Select(arg => DoubleQuoteIfNeeded(arg)));
        set => args = value?.SplitConsiderDoubleQuotes() ?? Array.Empty<string>();
    }

    private static string DoubleQuoteIfNeeded(string s)
    {
        return s.Contains(' ') ? "\"" + s + "\"" : s;
    }

    private string[] args = Array.Empty<string>();
}
