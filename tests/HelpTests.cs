/*
 * Tests how help text is laid out for a set of options, how one option's keys, parameters and help
 * are combined, and how WordWrapWriter.WordWrap breaks text at a width and at explicit newlines.
 */
using Sofa.CliArguments.Util;

namespace Sofa.CliArguments.Tests;

public class HelpTests
{
    [Fact]
    public void GetHelp_ListsKeylessFirst_IndentsKeyedOptions_AlignsAndWrapsDescriptions()
    {
        string longHelp = string.Join(" ", Enumerable.Repeat("word", 30));
        Options options = new()
        {
            new Option { OptionKeys = new("-v"), OptionHelp = "Verbose." },
            new Option { OptionKeys = new("-l", "--long"), OptionHelp = longHelp },
            new Option { ParametersHelp = "<files>", OptionHelp = "Files." }
        };

        // Keyless help comes first even though it was added last, keyed lines are indented two
        // spaces, and every description starts at column 16.
        string[] lines = options.GetHelp().Split(Environment.NewLine);

        Assert.Equal("<files>:        Files.", lines[0]);
        Assert.Equal("  -v:           Verbose.", lines[1]);
        Assert.StartsWith("  -l --long:    word word", lines[2]);
        // The long description wraps onto continuation lines indented 16 spaces, and rejoining
        // them gives back the original words.
        Assert.True(lines[2].Length <= 118);
        Assert.StartsWith(new string(' ', 16) + "word", lines[3]);
        Assert.Equal(longHelp, string.Join(" ", lines.Skip(2).Select(line => line[16..].TrimEnd())));
    }

    [Fact]
    public void FullOptionHelp_JoinsKeysParametersAndHelp()
    {
        // Keys and parameters are joined with spaces, followed by ": " and the trimmed help; with
        // no help the colon is dropped.
        Assert.Equal("-o --output <file>: File to write.",
            new Option { OptionKeys = new("-o", "--output"), ParametersHelp = "<file>", OptionHelp = " File to write. " }.FullOptionHelp);
        Assert.Equal("-v", new Option { OptionKeys = new("-v") }.FullOptionHelp);
    }

    [Fact]
    public void WordWrap_BreaksAtLineLengthAndAtExplicitNewlines()
    {
        // At width 8 "one two" fits in 7 characters, \n and \r\n both break lines, and "seventeen"
        // is longer than the width but stays whole.
        string wrapped = WordWrapWriter.WordWrap("one two three\nfour five\r\nsix\nseventeen", 8);

        Assert.Equal(new[] { "one two", "three", "four", "five", "six", "seventeen" },
            wrapped.Split(Environment.NewLine).Select(line => line.TrimEnd()));
    }
}
