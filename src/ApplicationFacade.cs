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
        Register(typeof(LoginCommand), "LoginCommand", "1002");
        Register(typeof(ConsumCommand), "1004");
        Register(typeof(SkillCommand), "4000");
        Register(typeof(SkillSyncCommand), "4002", "4004");
        Register(typeof(RegestDayCommand), "81610");
        Register(typeof(EquipOprCommand), "5018", "5020", "5022");
        Register(typeof(RoleCommand), "6003", "6006", "6008", "6010", "6012", "101");
        Register(typeof(RechargeCommand), "16004");
        Register(typeof(RewardCommand), "16006");
        Register(typeof(GetActivityCommand), "81602");
        Register(typeof(AllianceCommand), "9021");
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

    private void Register(Type commandType, params string[] names)
    {
        foreach (string name in names)
        {
            RegisterCommand(name, commandType);
        }
    }
}
