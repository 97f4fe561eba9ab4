namespace Social
{
    public enum FindType
    {
        UserInGroup,
        UserInGeo,
        UserInUrl,
        Subscribers,
        Subscriptions,
        HashTag,
        HashTagPost
    }
}
