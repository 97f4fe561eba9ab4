namespace DataNortevia
{
    public class DeactivateLicensResponse : Message
    {
        public DeactivateLicensResponse()
        {
            Kod = 6;
        }

        /// <summary>
        /// Property names, spelling included, are the JSON keys, so renaming one changes the wire
        /// format.
        /// </summary>
        public bool Succes { get; set; }
        public string ErrorMessage { get; set; }
        public string LicensId { get; set; }
    }
}
