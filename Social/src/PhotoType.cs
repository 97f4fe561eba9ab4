namespace Social
{
    public enum PhotoType
    {
        Jpeg,
        Png
    }
}
