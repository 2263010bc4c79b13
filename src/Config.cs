/// <summary>
/// The game's settings: the store it is built for, the PlayerPrefs keys of the saved progress,
/// the version, the leaderboard id and a few numbers the play rules read.
/// </summary>
public static class Config
{
    public enum Store
    {
        googlePlay,
        oneStore,
    }

    public static Store store = Store.googlePlay;

    public const string CURRENT_GAME_VERSION = "1.0.0";

    public const string LEADERBOARD_DPS_RANKING = "LEADERBOARD_DPS_RANKING";

    // Cool-down between two rewarded ads (shop gold, ad box), in seconds.
    public const int REWARD_AD_DELAY_SEC = 300;
    // Frame rate used while the sleep mode is on.
    public const int SLEEP_MODE_FRAME = 20;
    // An interstitial ad plays after this many menu moves.
    public const int WATCH_AD_MENU_MOVE_COUNT = 5;

    // PlayerPrefs keys of the saved progress (each one unique).
    public const string SAVE_LAST_CONNECT_TIME_KEY = "SAVE_LAST_CONNECT_TIME_KEY";
    public const string SAVE_ACCESS_TIME_KEY = "SAVE_ACCESS_TIME_KEY";
    public const string SAVE_GOLD_KEY = "SAVE_GOLD_KEY";
    public const string SAVE_CASH_KEY = "SAVE_CASH_KEY";
    public const string SAVE_TOWER_TICKET_KEY = "SAVE_TOWER_TICKET_KEY";
    public const string SAVE_ACHIEVEMENTS_KEY = "SAVE_ACHIEVEMENTS_KEY";
    public const string SAVE_MAKE_WEAPON_RECORD = "SAVE_MAKE_WEAPON_RECORD";
    public const string SAVE_ATTENDANCE_KEY = "SAVE_ATTENDANCE_KEY";
    public const string SAVE_COLLECT_KEY = "SAVE_COLLECT_KEY";
    public const string SAVE_WEAPON_KEY = "SAVE_WEAPON_KEY";
    public const string SAVE_HIGH_WEAPON_ID_KEY = "SAVE_HIGH_WEAPON_ID_KEY";
    public const string SAVE_ITEM_KEY = "SAVE_ITEM_KEY";
    public const string SAVE_POTION_KEY = "SAVE_POTION_KEY";
    public const string SAVE_QUICK_SLOT_KEY = "SAVE_QUICK_SLOT_KEY";
    public const string SAVE_ROULETTE_KEY = "SAVE_ROULETTE_KEY";
    public const string SAVE_MATERIAL_KEY = "SAVE_MATERIAL_KEY";
    public const string SAVE_USER_INFO_KEY = "SAVE_USER_INFO_KEY";
    public const string SAVE_CHARACTER_KEY = "SAVE_CHARACTER_KEY";
    public const string SAVE_BOX_KEY = "SAVE_BOX_KEY";
    public const string SAVE_TOWER_CLEAR_KEY = "SAVE_TOWER_CLEAR_KEY";
    public const string SAVE_TOWER_ENTER_KEY = "SAVE_TOWER_ENTER_KEY";
    public const string SAVE_TUTORIAL_KEY = "SAVE_TUTORIAL_KEY";
    public const string SAVE_TUTORIAL_MAKE_WEAPON_KEY = "SAVE_TUTORIAL_MAKE_WEAPON_KEY";
    public const string SAVE_TUTORIAL_TOWER_MOVE_KEY = "SAVE_TUTORIAL_TOWER_MOVE_KEY";
    public const string SAVE_UNIQUE_KEY = "SAVE_UNIQUE_KEY";
}
