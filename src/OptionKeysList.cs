/*
 * Maps each key to its option, so lookups use the exact key and no key can belong to two options.
 */
namespace Sofa.CliArguments;

internal class OptionKeysList
{
    private readonly SortedList<string, Option> optionKeys = new();

    public OptionKeysList() { }

    public OptionKeysList(IEnumerable<Option> options)
    {
        options.ToList().ForEach(Add);
    }

    public void Add(Option option)
    {
        foreach (string key in option.OptionKeys.Keys)
        {
            // Keys of this option that were added before the duplicate stay in the list when this
            // throws; a key repeated within one option also throws.
            if (optionKeys.ContainsKey(key))
            {
                throw new ArgumentException($"Duplicate key not allowed ({option} duplicates {optionKeys[key]})");
            }
            optionKeys.Add(key, option);
        }
    }

    public bool ContainsKey(string key)
    {
        return optionKeys.ContainsKey(key);
    }

    public Option this[string key] => optionKeys[key];
}
