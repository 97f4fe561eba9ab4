namespace Social
{
    public enum VKStatus
    {
        None = 0,
        No_married = 1,
        Immet = 2,
        Engaged = 3,
        Married = 4,
        Love = 7,
        Complicated = 5,
        ActivFind = 6
    }
}
