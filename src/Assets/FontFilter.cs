/*
 * Filte drops every UTF-16 surrogate (so both halves of a character outside the basic plane) and
 * every control character; SubStringLength cuts at _length and adds "...", so "abcdef" at 3
 * becomes "abc...".
 */
using System.Text;

public class FontFilter
{
    public static string Filte(string _str)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in _str)
        {
            if (!char.IsSurrogate(c) && !char.IsControl(c))
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    public static string SubStringLength(string _str, int _length)
    {
        if (_str.Length <= _length)
        {
            return _str;
        }
        return _str.Substring(0, _length) + "...";
    }
}
