/*
 * Static methods on page text that cut out the value between a marker and the nearest ending
 * text, searching forward from the first or last marker, or backwards from the marker. Two
 * variants also return, through a ref argument, a copy of the text with that piece removed. Any
 * failure inside a method, such as an ending that is not found, is rethrown as a SocialException
 * with the page-format message and code 0.
 */
using System;




using xNet;



namespace Social

{
    public static class ExtesionString

    {

        public static string FindValue(string tx, String key, string lastchar)

        {

            try

            {

                int a = tx.IndexOf(key);
                if (a == -1)
                    throw new FormatException();
                a += key.Length;

                int s = tx.IndexOf(lastchar, a);

                // If lastchar is not found, s is -1 and the negative length makes Substring throw,
                // which becomes the format error. Example: "id=42;x" with key "id=" and ";" gives
                // "42".
                String t = tx.Substring(a, s-a);

                return t;

            }

            catch

            {

                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);

            }

        }


        public static string FindValue(string tx, String key, params string[] lastchar)

        {

            try

            {
                int a = 0;
                int s = -1;
                a = tx.IndexOf(key);
                if (a == -1)
                    throw new FormatException();
                a += key.Length;
                foreach (string t in lastchar)
                {
                    int p = tx.IndexOf(t, a);
                    // Keeps the nearest ending that was found; s takes any p while it is still -1.
                    // Example: endings "&" at 4 and "\"" at 3 give s = 3.
                    if ((p < s && p != -1) || s == -1)
                        s = p;
                }
                String g = tx.Substring(a, s-a);
                return g;
            }

            catch

            {

                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);

            }

        }


        public static string FindValueLast(string tx, String key, params string[] lastchar)
        {
            try
            {
                int a = 0;
                int s = -1;
                // Same as FindValue, but the value starts after the last occurrence of key.
                a = tx.LastIndexOf(key);
                if (a == -1)
                    throw new FormatException();
                a += key.Length;
                foreach (string t in lastchar)
                {
                    int p = tx.IndexOf(t, a);
                    if ((p < s && p != -1) || s == -1)
                        s = p;
                }
                String g = tx.Substring(a, s - a);
                return g;
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }


        public static string FindValueRevers(string tx, String key, string lastChar)

        {

            try

            {

                int a = tx.IndexOf(key);

                int s = tx.LastIndexOf(lastChar, a-1);

                // If lastChar is absent, s is -1 and everything before key is returned. Example:
                // "a,bc:" with key ":" and "," gives a = 4, s = 1, "bc".
                String t = tx.Substring(s + 1, a - s-1);

                return t;

            }

            catch

            {

                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);

            }

        }


        public static string FindInDelete(string tx, ref string residue, String key, string lastChar)
        {

            try

            {

                int a = tx.IndexOf(key);

                int s = a + key.Length;

                int t = tx.IndexOf(lastChar, s);

                String p = tx.Substring(s, t - s);

                // The removed range covers the key and the value but not the ending. Example:
                // "x<b>5</b>y" with key "<b>" and ending "</" gives "5" and residue "x</b>y".
                residue = tx.Remove(a, t-a);

                return p;

            }

            catch

            {

                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);

            }

        }


        public static string FindValueReversInDelete(string tx, ref string residue, String key, string lastChar)
        {

            try

            {

                int a = tx.IndexOf(key);

                int s = tx.LastIndexOf(lastChar, a-1);

                int t = s;

                String p = tx.Substring(s + 1, a - s-1);

                // Removes from lastChar through the end of key. Example: "a,bc:d" with key ":" and
                // "," gives "bc" and residue "ad".
                residue = tx.Remove(t, a + key.Length-t);

                return p;

            }

            catch

            {

                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);

            }

        }

    }
}
