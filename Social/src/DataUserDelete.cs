namespace Social
{
    public class DataUserDelete
    {
        public string Id { get; set; }
        public string Hash { get; set; }
    }
}
