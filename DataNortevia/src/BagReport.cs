namespace DataNortevia
{
    public class BagReport : Message
    {
        public BagReport()
        {
            Kod = 7;
        }

        /// <summary>
        /// Sent under the JSON key "Message"; it shares only its name with the base type.
        /// </summary>
        public string Message { get; set; }
        public string NameUser { get; set; }
        public string Email { get; set; }
        public string Icq { get; set; }
        public string skype { get; set; }
        public string Version { get; set; }
        public int IdPath { get; set; }
        public bool IsAlert { get; set; }
    }
}
