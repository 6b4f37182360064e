/*
 * Data handed to an option callback: the values after its key joined into one string, all matched
 * options, and the help text for all options.
 */
namespace Sofa.CliArguments;

public class OnOptionArgs
{
    public string Value { get; }

    public IEnumerable<Option> OptionsChosen { get; }

    public string OptionHelp { get; }

    public OnOptionArgs(string value, IEnumerable<Option> optionsChosen, string optionHelp)
    {
        Value = value;
        OptionsChosen = optionsChosen;
        OptionHelp = optionHelp;
    }
}
