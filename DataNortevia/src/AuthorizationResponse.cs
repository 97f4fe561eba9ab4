using System;

namespace DataNortevia
{
    public class AuthorizationResponse : Message
    {
        public AuthorizationResponse()
        {
            Kod = 3;
        }

        public bool ActualVersion { get; set; }
        /// <summary>
        /// Newtonsoft writes a TimeSpan as text, for example "30.00:00:00" for 30 days.
        /// </summary>
        public TimeSpan TimeLicens { get; set; }
        public string LicensID { get; set; }
        public int TypeLicens { get; set; }
        public string S { get; set; }
    }
}
