using System;

namespace DataNortevia
{
    public class LicensResponse : Message
    {
        public LicensResponse()
        {
            Kod = 4;
        }

        public bool Succes { get; set; }
        public string ErrorMessage { get; set; }
        public string LicensId { get; set; }
        public TimeSpan StopLicensTime { get; set; }
        /// <summary>
        /// Written with the key "TypeLIcens", casing included, while AuthorizationResponse uses
        /// "TypeLicens".
        /// </summary>
        public int TypeLIcens { get; set; }
    }
}
