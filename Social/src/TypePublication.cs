namespace Social
{
    public enum TypePublication
    {
        Post,
        Comment
    }
}
