namespace DataNortevia
{
    public class DataNotificationUser : Message
    {
        public DataNotificationUser()
        {
            // Code 12 must stay unique, because Handler chooses the type from it alone.
            Kod = 12;
        }

        public string Licens { get; set; }
        public string HWID { get; set; }
    }
}
