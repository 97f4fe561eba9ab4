namespace DataNortevia
{
    public class UserAgentResponse : Message
    {
        public UserAgentResponse()
        {
            Kod = 17;
        }

        /// <summary>
        /// Handler maps code 17 here. An absent key leaves this null.
        /// </summary>
        public string[] UserAgents { get; set; }
    }
}
