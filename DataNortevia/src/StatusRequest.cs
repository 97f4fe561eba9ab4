namespace DataNortevia
{

    /// <summary>
    /// Статус запроса.
    /// </summary>
    public class StatusRequest : Message
    {
        public StatusRequest()
        {
            // Code 19 is the highest case Handler.GetMessage knows.
            Kod = 19;
        }

        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
