/*
 * Replaces literal {0}, {1} ... placeholders with each argument's ToString text. A null argument
 * becomes an empty string, and placeholders beyond the arguments stay as written.
 */
using System;

namespace Util
{
    class String
    {
        public static string Format(string text, params object[] args)
        {
            string result = text;
            string arg = string.Empty;
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    arg = string.Empty;
                    if (args[i] != null)
                    {
                        arg = args[i].ToString();
                    }
                    // Replacements run in index order, so Format("{0}/{1}/{2}", 3, null) gives
                    // "3//{2}".
                    result = result.Replace("{" + i + "}", arg);
                }
            }
            return result;
        }
    }
}
