using System.Collections.Generic;

namespace Social
{
    public static class ExtensionString
    {
        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти подстроку</summary>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindValue(this string tx, string key, string lastchar)
        {
            try
            {
                int begin = tx.IndexOf(key);
                if (begin == -1) throw new System.FormatException();
                begin += key.Length;
                int end = tx.IndexOf(lastchar, begin);
                return tx.Substring(begin, end - begin);
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }
        /// <summary>Значение строкового поля JSON: подстрока после key до следующей кавычки</summary>
        /// <param name="key">Начало подстроки</param>
        public static string FindValue(this string tx, string key)
        {
            return tx.FindValue(key, "\"");
        }
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindValue(this string tx, string key, params string[] lastchar)
        {
            try
            {
                int begin = 0;
                int end = -1;
                begin = tx.IndexOf(key);
                if (begin == -1) throw new System.FormatException();
                begin += key.Length;
                //Ищем минимальное значение окончания подстроки больше начала подстроки   
                foreach (string x in lastchar)
                {
                    int t = tx.IndexOf(x, begin);
                    if ((t < end && t != -1) || end == -1) end = t;
                }
                return tx.Substring(begin, end - begin);
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }

        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти подстроку</summary>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindValueLast(this string tx, string key, params string[] lastchar)
        {
            try
            {
                int begin = 0;
                int end = -1;
                begin = tx.LastIndexOf(key);
                if (begin == -1) throw new System.FormatException();
                begin += key.Length;
                //Ищем минимальное значение окончания подстроки больше начала подстроки   
                foreach (string x in lastchar)
                {
                    int t = tx.IndexOf(x, begin);
                    if ((t < end && t != -1) || end == -1) end = t;
                }
                return tx.Substring(begin, end - begin);
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }
        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти подстроку(с конца)</summary>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindValueRevers(this string tx, string key, string lastChar)
        {
            try
            {
                int endVal = tx.IndexOf(key);
                int begin = tx.LastIndexOf(lastChar, endVal - 1);
                return tx.Substring(begin + 1, endVal - (begin + 1));
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }

        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти подстроку(Удаляет найденный остаток)</summary>
        /// <param name="residue">Остаток строки после удаления найденного</param>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindInDelete(this string tx, ref string residue, string key, string lastChar)
        {
            try
            {
                int begin = tx.IndexOf(key);
                int beginV = begin + key.Length;
                int end = tx.IndexOf(lastChar, beginV);
                string tk = tx.Substring(beginV, end - beginV);
                residue = tx.Remove(begin, end - begin);

                return tk;
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }
        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти подстроку</summary>
        /// <param name="residue">Остаток строки после удаления найденного</param>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindInDelete(this string tx, ref string residue, string key, params string[] lastChar)
        {
            try
            {
                int begin = tx.IndexOf(key);
                int beginV = begin + key.Length;
                int end = -1;
                //Ищем минимальное значение окончания подстроки больше начала подстроки   
                foreach (string x in lastChar)
                {
                    int t = tx.IndexOf(x, beginV);
                    if ((t < end && t != -1) || end == -1) end = t;
                }
                string tk = tx.Substring(beginV, end - beginV);
                residue = tx.Remove(begin, end - begin);

                return tk;
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }

        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти подстроку(с конца и Удаляет найденный остаток)</summary>
        /// <param name="residue">Остаток строки после удаления найденного</param>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string FindValueReversInDelete(this string tx, ref string residue, string key, string lastChar)
        {
            try
            {
                int endVal = tx.IndexOf(key);
                int begin = tx.LastIndexOf(lastChar, endVal - 1);
                string tk = tx.Substring(begin + 1, endVal - (begin + 1));

                residue = tx.Remove(begin, (endVal + key.Length) - begin);
                return tk;
            }
            catch
            {
                throw new SocialException("Формат данных страницы отличается от ожидаемого.", 0);
            }
        }

        /// <summary>Благодоря parentString разбора html, и crackerString возможно найти вcе подстроки</summary>
        /// <param name="key">Начало подстроки</param>
        /// <param name="lastchar">Окончание подстроки</param>
        public static string[] FindAllValues(this string tx, string key, string lastChar)
        {
            List<string> m = new List<string>();
            while (tx.Contains(key))
            {
                m.Add(tx.FindInDelete(ref tx, key, lastChar));
            }
            return m.ToArray();
        }
    }
}
