namespace DataNortevia
{
    public class UserAgent : Message
    {
        public UserAgent()
        {
            Kod = 16;
        }

        /// <summary>
        /// Nothing here bounds Count, so zero or negative values serialize unchanged.
        /// </summary>
        public int Count { get; set; }
    }
}
