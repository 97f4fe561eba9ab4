namespace DataNortevia
{
    public class GetDataCountAccount : Message
    {
        public GetDataCountAccount()
        {
            Kod = 10;
        }

        public string HWID { get; set; }
        /// <summary>
        /// This is a string here, while Authorization and License carry AddValue as an int.
        /// </summary>
        public string AddValue { get; set; }
    }
}
