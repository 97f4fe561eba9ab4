namespace DataNortevia
{
    public class DataNotificationUserResponse : Message
    {
        public DataNotificationUserResponse()
        {
            Kod = 13;
        }

        /// <summary>
        /// This is a public field, not a property; Newtonsoft still writes and reads it as "Urls".
        /// </summary>
        public string[] Urls;
    }
}
