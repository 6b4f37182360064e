/*
 * Accumulates text into word-wrapped lines of at most lineLength columns where possible, with a
 * first-line indent, a continuation indent and tab stops. Text is split into space-separated
 * tokens. A token that would overflow the current line starts a new one, and line breaks in the
 * text force a new line. Finished lines go to allLines, the line being built stays in currentLine,
 * and ToString joins the two.
 */
using System.Text.RegularExpressions;

namespace Sofa.CliArguments.Util;

public class WordWrapWriter
{
    private readonly int lineLength;
    private readonly int[] tabStops;

    public static string DefaultWordWrap(string s) => WordWrap(s, 118);

    public static WordWrapWriter Default(int indentSpacesFirstLine, int indentSpaces, int[] tabStops)
    {
        return new WordWrapWriter(118, indentSpacesFirstLine, indentSpaces, tabStops);
    }

    public static string WordWrap(string s, int lineLength)
    {
        var writer = new WordWrapWriter(lineLength, 0, 0, Array.Empty<int>());
        writer.Write(s);
        return writer.ToString();
    }

    public WordWrapWriter(int lineLength, int indentSpacesFirstLine, int indentSpaces, int[] tabStops)
    {
        this.lineLength = lineLength;
        this.tabStops = tabStops;

        // Both hooks share this value: it starts as the first-line indent and switches to the
        // continuation indent on the first append to allLines.
        int currentIndentSpaces = indentSpacesFirstLine;

        // A newline is added only between lines, so line breaks before any text produce nothing.
        allLines = new StringBuilder2(stringBuilder =>
        {
            currentIndentSpaces = indentSpaces;
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(Environment.NewLine);
            }
        });
        // Indentation is written lazily, together with the first character of each line.
        currentLine = new StringBuilder2(stringBuilder =>
        {
            if (stringBuilder.Length == 0)
            {
                stringBuilder.Append(new string(' ', currentIndentSpaces));
            }
        });
    }

    public void Tab()
    {
        int nextTabStop = NextTabStop(currentLine.Length);

        while (currentLine.Length < nextTabStop)
            currentLine.Append(' ');
    }

    /// <summary>
    /// Returns the first stop at or after the position, in array order, or -1, in which case Tab
    /// adds nothing.
    /// </summary>
    private int NextTabStop(int currentPos)
    {
        foreach (int tabStop in tabStops)
            if (tabStop >= currentPos)
                return tabStop;
        return -1;
    }

    public void Write(string s)
    {
        if (s == null) return;

        // The line-break pattern is captured so that breaks survive as tokens of their own.
        string[] tokens = s.Split(' ').SelectMany(token => Regex.Split(token, @"(\r\n)|(\n)")).ToArray();

        for (int i = 0; i < tokens.Length; i++)
        {
            // With lineLength 118, a 10-column token after 108 columns gives 119, so it starts a
            // new line.
            string token = tokens[i];

            // Counts the trailing space; a token longer than lineLength still goes on its own line
            // unbroken, and a line holding only indentation is not flushed before it.
            bool endOfLine = currentLine.Length + token.Length + 1 > lineLength && currentLine.ToString().Trim() != "";
            bool newLineImplicitByToken = token == "\n" || token == "\r\n";

            if (newLineImplicitByToken)
            {
                AddLine();
            }
            else if (endOfLine)
            {
                AddLine();
                WriteToken();
            }
            else
            {
                WriteToken();
            }

            void WriteToken()
            {
                currentLine.Append(token);
                // No space follows the last token, so consecutive Write calls join without a gap.
                if (i < tokens.Length - 1)
                {
                    currentLine.Append(' ');
                }
            }
        }
    }

    private readonly StringBuilder2 allLines;
    private readonly StringBuilder2 currentLine;

    private void AddLine()
    {
        allLines.Append(currentLine.ToString());
        currentLine.Clear();
    }

    public override string ToString()
    {
        if (currentLine.ToString().Trim() == "")
        {
            return allLines.ToString();
        }
        else
        {
            // Appending to a clone leaves allLines unchanged, so writing can continue after
            // ToString.
            StringBuilder2 stringBuilder = allLines.Clone();
            stringBuilder.Append(currentLine.ToString());
            return stringBuilder.ToString();
        }
    }
}
