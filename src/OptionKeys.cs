/*
 * Holds the key strings of one option, plus two shared sentinels that are compared by reference.
 * Keyless has the key that matches values given before any option key. Empty has the key that
 * stands for a run with no arguments.
 */
namespace Sofa.CliArguments;

public class OptionKeys
{
    public static readonly OptionKeys Keyless = new(new[] { "" });
    public static readonly OptionKeys Empty = new(new[] { "{Empty}" });

    public string[] Keys { get; }

    public OptionKeys(params string[] keys)
    {
        Keys = keys;
    }

    public bool Contains(string key)
    {
        return Keys.Any(key_ => key_ == key);
    }

    public string KeysString => string.Join(" ", Keys);

    public override string ToString()
    {
        // Both sentinels print as nothing, which keeps them out of help text.
        return this == Empty ? "" : KeysString;
    }

    internal static string KeyForOptionChoice(string key, string value)
    {
        return key == "" && value == "" ? Empty.Keys.First() : key;
    }
}
