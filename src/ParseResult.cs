/*
 * The options matched by a parse, in argument order, with a repeated key appearing once per use.
 */
namespace Sofa.CliArguments;

public class ParseResult
{
    public IEnumerable<Option> OptionsChosen { get; }

    public ParseResult(IEnumerable<Option> optionsChosen)
    {
        OptionsChosen = optionsChosen;
    }
}
