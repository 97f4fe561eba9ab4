namespace Social
{
    public class DataPost
    {
        public string Id { get; set; }
        public string Hash { get; set; }
    }
}
