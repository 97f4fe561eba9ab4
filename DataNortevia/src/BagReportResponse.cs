namespace DataNortevia
{
    public class BagReportResponse : Message
    {
        public BagReportResponse()
        {
            // Must stay equal to case 8 in Handler.GetMessage, or the message rebuilds as another
            // type.
            Kod = 8;
        }

        public bool IsGood { get; set; }
        public string ErrorMessage { get; set; }
    }
}
