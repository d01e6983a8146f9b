namespace GooglePlayGames.BasicApi
{
#pragma warning disable 1591
    /// <summary>
    /// Public starts at 1, so the default value of 0 is not a valid collection.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        // the ordinal value of the corresponding Java social/public constant.
        Social = 2,
    }
#pragma warning restore 1591
}
