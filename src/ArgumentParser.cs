/*
 * Matches command-line arguments against a set of options and runs each matched option's OnOption
 * callback. Parse groups the arguments into key/value choices and keeps a match for each known
 * key. It skips keys held by OtherOptions and throws OptionsException on any other unknown key. It
 * can then add the keyless option, and finally fires the callbacks in definition order or argument
 * order.
 */
using Sofa.CliArguments.Util;

namespace Sofa.CliArguments;

public enum OptionOrder
{
    AsDefined,
    AsPassed
}

public class ArgumentParser
{

    public ParseResult Parse(Arguments arguments, Options options)
    {
        // Building this list throws ArgumentException when any key occurs twice across options and
        // OtherOptions.
        OptionKeysList optionKeysList = new(options.Concat(OtherOptions));

        List<OptionChosen> optionsChosen = new();

        foreach (OptionChoice optionChoice in arguments.ToOptionChoices())
        {
            Option? option = options.OptionForKey(optionChoice.Key);

            if (option == null)
            {
                // Keys held by OtherOptions produce no match, so their callbacks never run here.
                if (ExceptionOnUnknownOption && !OtherOptions.Any(option => option.OptionKeys.Contains(optionChoice.Key)))
                {
                    // The Empty sentinel key arrives when no arguments were given; the keyless key
                    // arrives for values placed before the first option key.
                    if (optionChoice.Key == OptionKeys.Empty.Keys.FirstOrDefault())
                        throw new OptionsException("Empty option string not allowed");
                    if (optionChoice.Key == OptionKeys.Keyless.Keys.FirstOrDefault())
                        throw new OptionsException("Keyless option (option without option key like -i) not allowed");
                    throw new OptionsException("Option '" + optionChoice.Key + "' unknown");
                }
            }
            else
            {
                optionsChosen.Add(new OptionChosen(option, optionChoice));
            }
        }

        // The added choice is built from empty input, so the keyless callback receives an empty
        // value.
        if (AlwaysEvaluateKeylessOption && options.Any(IsKeylessOption) &&
            !optionsChosen.Any(KeylessOptionChosen))
        {
            optionsChosen.Add(new OptionChosen(options.OptionForKey("")!, new Arguments { AsString = "" }.ToOptionChoices().First()));
        }

        // OrderBy is stable, so a key passed twice keeps its argument order within the same
        // OptionNo.
        IEnumerable<OptionChosen> optionsChosenOrderedForEvaluation = OptionOrder switch
        {
            OptionOrder.AsDefined => optionsChosen.OrderBy(optionChosen => optionChosen.Option.OptionNo),
            OptionOrder.AsPassed => optionsChosen,
            _ => throw new ArgumentException($"Unknown OptionOrder: {OptionOrder}")
        };

        // This is a deferred query over the list, in argument order and with repeats; the list is
        // complete before any callback sees it.
        var allOptionsChosen = optionsChosen.Select(optionChosen => optionChosen.Option);

        foreach (OptionChosen optionChosen in optionsChosenOrderedForEvaluation)
        {
            optionChosen.Option.OnOption(new OnOptionArgs(optionChosen.OptionChoice.Value, allOptionsChosen,
                options.Concat(OtherOptions).GetHelp()));
        }

        return new ParseResult(allOptionsChosen);
    }

    private static bool KeylessOptionChosen(OptionChosen optionChosen)
    {
        return optionChosen.OptionChoice.Key == OptionKeys.Keyless.Keys.FirstOrDefault();
    }

    private static bool IsKeylessOption(Option option)
    {
        return option.OptionKeys == OptionKeys.Keyless;
    }

    public bool ExceptionOnUnknownOption { get; set; } = true;
    public IEnumerable<Option> OtherOptions { get; set; } = Enumerable.Empty<Option>();

    public OptionOrder OptionOrder { get; set; } = OptionOrder.AsDefined;

    public bool AlwaysEvaluateKeylessOption { get; set; } = false;

    private class OptionChosen
    {
        public Option Option { get; }
        public OptionChoice OptionChoice { get; }

        public OptionChosen(Option option, OptionChoice optionChoice)
        {
            Option = option;
            OptionChoice = optionChoice;
        }

        public override string ToString()
        {
            return OptionChoice.ToString();
        }
    }
}
