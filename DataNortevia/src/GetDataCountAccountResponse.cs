namespace DataNortevia
{
    public class GetDataCountAccountResponse : Message
    {
        public GetDataCountAccountResponse()
        {
            // Code 11; Handler.GetMessage maps 11 back to this type.
            Kod = 11;
        }

        public int Count { get; set; }
        public bool Succes { get; set; }
        public string ErrorMessage { get; set; }
    }
}
