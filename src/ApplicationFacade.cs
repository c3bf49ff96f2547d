/*
 * The game's single facade, made on first GetInstance. Its private constructor binds each command
 * type to the notification names it serves; opcode names are the decimal strings of HP.code values
 * or plain numbers. It also registers the main mediator. A packet notification named by its opcode
 * then runs the bound command.
 */
using System;
using PureMVC.Patterns;

/// <summary>
/// The game's facade: every command under the notification names and opcodes it handles, and the scene mediator.
/// </summary>
public class ApplicationFacade : Facade
{
    private static ApplicationFacade instance;

    public static ApplicationFacade GetInstance()
    {
        if (instance == null)
        {
            instance = new ApplicationFacade();
        }
        return instance;
    }

    private ApplicationFacade()
    {
        // ToString("d") gives the enum's number, so LOGIN_S registers as "1002". LoginCommand also
        // answers to the name "LoginCommand".
        Register(typeof(LoginCommand), "LoginCommand", HP.code.LOGIN_S.ToString("d"));
        Register(typeof(ConsumCommand), HP.code.PLAYER_ATTR_SYNC_S.ToString("d"));
        Register(typeof(SkillCommand), HP.code.SKILL_INFO_SYNC_S.ToString("d"));
        Register(typeof(SkillSyncCommand), HP.code.SKILL_SLOT_SYNC_S.ToString("d"), "4004");
        Register(typeof(RegestDayCommand), HP.code.REGISTER_CYCLE_S.ToString("d"));
        Register(typeof(EquipOprCommand), "5018", "5020", "5022");
        Register(typeof(RoleCommand), "6003", "6006", "6008", "6010", "6012", "101");
        Register(typeof(RechargeCommand), "16004");
        Register(typeof(RewardCommand), "16006");
        Register(typeof(GetActivityCommand), "81602");
        Register(typeof(AllianceCommand), HP.code.ALLIANCE_ENTER_S.ToString("d"));
        Register(typeof(ShowAlert), ShowAlert.NAME);
        Register(typeof(ShowTipPanel), ShowTipPanel.NAME);
        Register(typeof(ShowConfirmPanel), ShowConfirmPanel.NAME);
        Register(typeof(ShowSetupPanel), ShowSetupPanel.NAME);
        Register(typeof(ShowSpecialBuildingView), ShowSpecialBuildingView.NAME);
        Register(typeof(ShowVersionUpdatePanel), ShowVersionUpdatePanel.NAME);
        Register(typeof(ShowVipTipCommand), ShowVipTipCommand.NAME);
        Register(typeof(SeeOtherPlayerInfo), SeeOtherPlayerInfo.NAME);
        RegisterMediator(new MainContainMediator());
    }

    /// <summary>
    /// Binds the same command type to every given name; one type may serve several opcodes, such as
    /// RoleCommand with six.
    /// </summary>
    private void Register(Type commandType, params string[] names)
    {
        foreach (string name in names)
        {
            RegisterCommand(name, commandType);
        }
    }
}
