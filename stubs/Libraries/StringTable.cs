// Stand-in for the program's hidden string table: it decodes nothing and hands back each key as
// its own number in text.
using System.Globalization;

public static class StringTable
{
    public static string Get(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
