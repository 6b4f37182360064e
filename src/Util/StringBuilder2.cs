/*
 * Wraps a StringBuilder and runs a hook on the inner builder before every Append, so the caller
 * can insert a separator or indentation just ahead of new text. Clear, Length and ToString do not
 * run the hook.
 */
using System.Text;

namespace Sofa.CliArguments.Util;

internal class StringBuilder2
{
    private StringBuilder stringBuilder = new();

    public int Length => stringBuilder.Length;

    private Action<StringBuilder> BeforeAppend { get; }

    public StringBuilder2(Action<StringBuilder> beforeAppend)
    {
        BeforeAppend = beforeAppend;
    }

    public void Append(char ch)
    {
        BeforeAppend(stringBuilder);
        stringBuilder.Append(ch);
    }

    public void Append(string s)
    {
        BeforeAppend(stringBuilder);
        stringBuilder.Append(s);
    }

    public void Clear()
    {
        stringBuilder.Clear();
    }

    public StringBuilder2 Clone()
    {
        // The clone shares the hook, so any state the hook captures also changes when the clone is
        // appended to.
        var stringBuilder2 = new StringBuilder2(BeforeAppend);
        stringBuilder2.stringBuilder = new StringBuilder(stringBuilder.ToString());
        return stringBuilder2;
    }

    public override string ToString() => stringBuilder.ToString();
}
