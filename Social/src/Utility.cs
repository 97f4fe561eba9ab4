using System;

namespace Social
{
    public class Utility
    {
        private static readonly object lockRand = new object(); 
        public static int Timestamp()
        {
            return (int)DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalSeconds;
        }
        public static string RemoveTag(string val)
        {
            int x = val.IndexOf("<");
            if (x == -1) return val;
            int y = val.IndexOf(">", x);
            val = val.Remove(x, y - x + 1);
            val = val.Insert(x, System.Environment.NewLine);
            return RemoveTag(val);
        }
        static Random random;
        public static int Rnd(int min, int max)
        {
            lock (lockRand)
            {
                if (random == null) random = new Random();
                return random.Next(min, max);
            }
        }
    }
}
