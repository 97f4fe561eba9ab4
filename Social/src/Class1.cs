using System;
using System.Linq;

namespace Social
{
    public class Class1
    {
        private System.Threading.Timer t;

        public string L { get; set; }
        public int TL { get; set; }
        public string HW { get; set; }
        public int M { get; set; }
        public string S { get; set; }

        public void Check()
        {
            string data = string.Concat(L, TL, HW, M);
            if (!MD5Hash.VerifuNoKey(data, S))
            {
                t = new System.Threading.Timer(this.OnTimerTick, null, new Random().Next(2, 10) * 60 * 1000, int.MaxValue);
            }
        }

        void OnTimerTick(object state)
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
