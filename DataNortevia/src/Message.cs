namespace DataNortevia
{
    public class Message
    {
        /// <summary>
        /// Set by each subclass constructor, then overwritten by the JSON value on read.
        /// </summary>
        public int Kod { get; set; }
    }
}
