namespace DataNortevia
{
    /// <summary>
    /// Kod 1. Property names are the JSON keys the other side reads.
    /// </summary>
    public class Authorization : Message
    {
        public Authorization()
        {
            Kod = 1;
        }

        public string HWID { get; set; }
        public string Version { get; set; }
        public string RefId { get; set; }
        public int AddValue { get; set; }
    }
}
