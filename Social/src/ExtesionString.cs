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

                int begin = tx.IndexOf(key);
                if (begin == -1)
                    throw new FormatException();
                begin += key.Length;

                int end = tx.IndexOf(lastchar, begin);

                // If lastchar is not found, end is -1 and the negative length makes Substring
                // throw, which becomes the format error. Example: "id=42;x" with key "id=" and ";"
                // gives "42".
                return tx.Substring(begin, end-begin);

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
                int begin = 0;
                int end = -1;
                begin = tx.IndexOf(key);
                if (begin == -1)
                    throw new FormatException();
                begin += key.Length;
                foreach (string ending in lastchar)
                {
                    int index = tx.IndexOf(ending, begin);
                    // Keeps the nearest ending that was found; end takes any index while it is
                    // still -1. Example: endings "&" at 4 and "\"" at 3 give end = 3.
                    if ((index < end && index != -1) || end == -1)
                        end = index;
                }
                return tx.Substring(begin, end-begin);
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
                int begin = 0;
                int end = -1;
                // Same as FindValue, but the value starts after the last occurrence of key.
                begin = tx.LastIndexOf(key);
                if (begin == -1)
                    throw new FormatException();
                begin += key.Length;
                foreach (string ending in lastchar)
                {
                    int index = tx.IndexOf(ending, begin);
                    if ((index < end && index != -1) || end == -1)
                        end = index;
                }
                return tx.Substring(begin, end - begin);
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

                int end = tx.IndexOf(key);

                int begin = tx.LastIndexOf(lastChar, end-1);

                // If lastChar is absent, begin is -1 and everything before key is returned.
                // Example: "a,bc:" with key ":" and "," gives end = 4, begin = 1, "bc".
                return tx.Substring(begin + 1, end - begin-1);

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

                int begin = tx.IndexOf(key);

                int beginValue = begin + key.Length;

                int end = tx.IndexOf(lastChar, beginValue);

                String value = tx.Substring(beginValue, end - beginValue);

                // The removed range covers the key and the value but not the ending. Example:
                // "x<b>5</b>y" with key "<b>" and ending "</" gives "5" and residue "x</b>y".
                residue = tx.Remove(begin, end-begin);

                return value;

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

                int end = tx.IndexOf(key);

                int begin = tx.LastIndexOf(lastChar, end-1);

                String value = tx.Substring(begin + 1, end - begin-1);

                // Removes from lastChar through the end of key. Example: "a,bc:d" with key ":" and
                // "," gives "bc" and residue "ad".
                residue = tx.Remove(begin, end + key.Length-begin);

                return value;

            }

            catch

            {

                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);

            }

        }

    }
}
