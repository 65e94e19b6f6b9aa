public static class GameDefaultProperty
{
    // the game's id on the publisher's pages (as in the support page address of OptionPopUp)
    public const int GAME_ID = 13621;
}
