namespace Social
{
    public enum SortVK
    {
        Kol_vo_users,
        Popularity,
        Relevant = 6
    }
}
