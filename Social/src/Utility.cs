using System;

namespace Social
{
    public class Utility
    {
        private static readonly object lockRand = new object(); 
        public static int Timestamp()
        {
            var timestamp = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            return timestamp;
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
                int r = random.Next(min, max);
                return r;
            }
        }
    }
}
