namespace DataNortevia
{
    public class DeactivateLicense : Message
    {
        public DeactivateLicense()
        {
            // Code 5 must match the case in Handler.GetMessage that rebuilds this type.
            Kod = 5;
        }

        public string LicensId { get; set; }
        public string HWID { get; set; }
    }
}
