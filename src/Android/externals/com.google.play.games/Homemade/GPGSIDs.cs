/*
 * Holds one achievement identifier as a public compile-time string constant.
 */
namespace GooglePlayGames
{
    public static class GPGSIds
    {
        public const string achievement_   = "ACHIEVEMENT_ID_PLACEHOLDER";
    }
}
