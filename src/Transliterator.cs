/*
 * Replaces fixed character sequences in a string with single letters from a table built on the
 * first call and kept for later ones.
 */
using Mobile.Finance.Aspects.Validation;
using System.Collections.Generic;

public static class Transliterator
{
    private static Dictionary<string, string> _replacements;

    [ParameterValidation]
    public static string Transliterate(string data)
    {
        if (_replacements == null)
        {
            _replacements = new Dictionary<string, string>();
            _replacements.Add(@"Ã¡", "á");
            _replacements.Add(@"Ã±", "ñ");
            _replacements.Add(@"Ã19", "Ñ");
            _replacements.Add(@"Ã©", "é");
            _replacements.Add(@"Ã³", "ó");
        }
        // Each pair is applied to the previous result; input holding no key comes back unchanged.
        foreach (var old in _replacements.Keys)
        {
            data = data.Replace(old, _replacements[old]);
        }
        return data;
    }
}
