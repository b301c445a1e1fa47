// Stand-in for ArabicSupport (ArabicFixer.Fix), which turns right-to-left text into the order a left-to-right
// text renderer must draw it in. Letters are not reshaped: each line's characters are reversed, while runs of
// Latin letters and digits keep their own reading order.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        static readonly Regex leftToRightRun = new Regex("[0-9A-Za-z](?:[0-9A-Za-z.,:]*[0-9A-Za-z])?");

        public static string Fix(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i]);
            return string.Join("\n", lines);
        }

        static string FixLine(string line)
        {
            var elements = new List<string>();
            TextElementEnumerator e = StringInfo.GetTextElementEnumerator(line);
            while (e.MoveNext()) elements.Add((string)e.Current);
            elements.Reverse();
            return leftToRightRun.Replace(string.Concat(elements), m => Reverse(m.Value));
        }

        static string Reverse(string s)
        {
            char[] c = s.ToCharArray();
            System.Array.Reverse(c);
            return new string(c);
        }
    }
}
