namespace Social
{
    public enum TypePost
    {
        None,
        Photo,
        Video,
        All = None
    }
}
