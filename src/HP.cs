/*
 * Server opcodes as the enum code; the facade registers commands under their decimal strings.
 */
#pragma warning disable CS8981
namespace HP
{
    public enum code
    {
        LOGIN_C = 1001,
        LOGIN_S = 1002,
        PLAYER_ATTR_SYNC_S = 1004,
        SKILL_INFO_SYNC_S = 4000,
        SKILL_SLOT_SYNC_S = 4002,
        SEE_OTHER_PLAYER_INFO_C = 7001,
        ALLIANCE_ENTER_S = 9021,
        REGISTER_CYCLE_S = 81610
    }
}

namespace Proto
{
}
