/*
 * Builds the help text: one word-wrapped entry per option, with keyless and empty-key options
 * first, blank entries dropped, and entries joined by newlines.
 */
using Sofa.CliArguments.Util;

namespace Sofa.CliArguments;

public static class OptionsHelpExtensions
{
    public static string GetHelp(this IEnumerable<Option> options)
    {
        // OrderBy is stable, so the remaining options keep their enumeration order.
        return options.OrderBy(KeylessOptionsFirst)
                   .Select(option => HelpFormat(option))
                   .Where(helpText => !string.IsNullOrWhiteSpace(helpText))
                   .NewLineDelimitedString();
    }

    private static int KeylessOptionsFirst(Option option) => option.OptionKeys == OptionKeys.Empty ||
                                                             option.OptionKeys == OptionKeys.Keyless
                                                                 ? 0
                                                                 : 1;

    private static string HelpFormat(Option option)
    {
        bool hasOptionHelp = !string.IsNullOrEmpty(option.OptionHelp);
        bool showOptionKeys = option.OptionKeys != OptionKeys.Empty && option.OptionKeys != OptionKeys.Keyless;

        int indentSpacesFirstLine = showOptionKeys ? 2 : 0;
        // Keyed entries start two spaces in, while wrapped lines and the help text align at column
        // 16. For example, "-f <path>" becomes "  -f <path>: " (13 columns), Tab pads it to 16,
        // and the help follows. Past column 16, Tab adds nothing.
        var writer = WordWrapWriter.Default(indentSpacesFirstLine, 16, new[] { 16 });

        if (!string.IsNullOrWhiteSpace(option.OptionKeysParametersHelp))
        {
            writer.Write(option.OptionKeysParametersHelp);
            if (hasOptionHelp) writer.Write(": ");
        }

        if (hasOptionHelp)
        {
            writer.Tab();
            writer.Write(option.OptionHelp);
        }

        return writer.ToString();
    }
}
