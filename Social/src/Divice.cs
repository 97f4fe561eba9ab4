namespace Social
{
    public enum Divice
    {
        None,
        PC,
        Mobile
    }
}
