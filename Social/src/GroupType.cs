namespace Social
{
    public enum GroupType
    {
        None = 0,
        Public = 2,
        Club = 1,
        Meeting = 3,
    }
}
