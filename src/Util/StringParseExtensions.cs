/*
 * Turns command-line text into option choices. SplitConsiderDoubleQuotes breaks a string at
 * separators that lie outside double quotes. ToOptionChoice then groups the resulting arguments
 * into one choice per option key, holding the values that follow that key.
 */
using System.Diagnostics.Contracts;
using System.Text;

namespace Sofa.CliArguments.Util;

public static class StringParseExtensions
{
    public static IEnumerable<OptionChoice> ToOptionChoices(this Arguments arguments) => ToOptionChoice(arguments.AsArray);

    public static string[] SplitConsiderDoubleQuotes(this string s) => SplitConsiderDoubleQuotes(s, ' ');

    public static string[] SplitConsiderDoubleQuotes(this string s, char separator) => SplitConsiderDoubleQuotes(s, new[] { separator });

    public static string[] SplitConsiderDoubleQuotes(this string s, char[] separators)
    {
        var result = new List<string>();
        bool isDoubleQuoted = false;
        var currentChars = new StringBuilder();

        void AddChar(char ch)
        {
            currentChars.Append(ch);
        }

        void AddBufferedChars()
        {
            if (currentChars.Length == 0) return;
            result.Add(currentChars.ToString());
            currentChars = new StringBuilder();
        }

        // Quote characters are dropped and only toggle quoting, and an unbalanced quote quotes the
        // rest of the string. Runs of separators give no empty items. For example, -f "a b"  c
        // gives -f, a b and c.
        foreach (char ch in s)
        {
            if (ch == '"')
                isDoubleQuoted = !isDoubleQuoted;
            else if (separators.Contains(ch))
            {
                if (isDoubleQuoted) AddChar(ch);
                else AddBufferedChars();
            }
            else AddChar(ch);
        }

        AddBufferedChars();

        return result.ToArray();
    }

    static IEnumerable<OptionChoice> ToOptionChoice(this string[] args)
    {
        string lastOptionKey = "";
        var lastOptionValues = new List<string>();

        // This is true only before the first key or value, so a leading key yields no empty
        // choice.
        bool NoOptionYet() => lastOptionKey == "" && lastOptionValues.Count == 0;

        OptionChoice GetOptionChoice()
        {
            string key = lastOptionKey;
            // Values are rejoined with spaces, quoting any value that contains a space.
            string value = new Arguments { AsArray = lastOptionValues.ToArray() }.AsString;
            return new OptionChoice(OptionKeys.KeyForOptionChoice(key, value), value);
        }

        foreach (string arg in args)
        {
            // Any unquoted argument starting with a dash is a key, including a lone dash or -5.
            bool isOption = !IsDoubleQuoted(arg) && arg.StartsWith("-");
            if (isOption)
            {
                if (!NoOptionYet())
                {
                    yield return GetOptionChoice();
                }

                lastOptionKey = arg;
                lastOptionValues = new List<string>();
            }
            else
            {
                lastOptionValues.Add(arg);
            }
        }

        // The last group is always yielded, so empty input still gives one choice, keyed by the
        // Empty sentinel. For example, x -a 1 2 -b gives ("", x), (-a, "1 2") and (-b, "").
        yield return GetOptionChoice();

        static bool IsDoubleQuoted(string s)
        {
            return s.StartsWith('"') && s.EndsWith('"');
        }
    }
}
