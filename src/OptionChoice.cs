/*
 * One key taken from the arguments, together with the values that followed it joined into one
 * string.
 */
namespace Sofa.CliArguments;

public class OptionChoice
{
    public string Key { get; }
    public string Value { get; }

    public OptionChoice(string key, string value)
    {
        Key = key;
        Value = value;
    }

    public override string ToString() => Key + " " + Value;
}
