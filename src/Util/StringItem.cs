/*
 * A string value plus a flag saying whether it was double-quoted; ToString puts the quotes back,
 * so a flagged a b gives "a b".
 */
namespace Sofa.CliArguments.Util;

public class StringItem
{
    public string Value { get; }
    public bool IsDoubleQuoted { get; }

    public StringItem(string value, bool isDoubleQuoted)
    {
        Value = value;
        IsDoubleQuoted = isDoubleQuoted;
    }

    public override string ToString()
    {
        return IsDoubleQuoted ? "\"" + Value + "\"" : Value;
    }
}
