namespace Social
{
    public class DataInviteUserVK
    {
        public string Mid { get; set; }
        public string Hash { get; set; }
    }
}
