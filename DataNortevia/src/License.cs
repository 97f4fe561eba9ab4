namespace DataNortevia
{
    /// <summary>
    /// Kod 2. LicensInfo inherits these properties and changes only the code.
    /// </summary>
    public class License : Message
    {
        public License()
        {
            Kod = 2;
        }

        public string LicensId { get; set; }
        public string HWID { get; set; }
        public string RefId { get; set; }
        public string GA { get; set; }
        public int AddValue { get; set; }
        public string Version { get; set; }
    }
}
