/*
 * Game mode kinds; NONE is 0 and so the default.
 */
namespace GAME_ENUM
{
    public enum GAME_MODE
    {
        NONE,
        RANK_MODE,
        LEVEL_MODE,
        ENDLESS_MODE,
        PK_MODE,
        QINZI_MODE,
    }
}
