/*
 * Base for PureMVC macro commands that gives subclasses short accessors to the game's singletons,
 * the player model and localized strings. Each property fetches its singleton again on every read,
 * so the command caches nothing.
 */
using PureMVC.Core;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BaseCommand : MacroCommand {

    protected ApplicationFacade appFacade
    {
        get { return ApplicationFacade.GetInstance(); }
    }
    protected ModelManager modelManager
    {
        get { return ModelManager.Instance; }
    }
    protected DataManager dataManager
    {
        get { return DataManager.Instance; }
    }
    protected AssetManager assetManager
    {
        get { return AssetManager.GetInstances(); }
    }
    protected PacketManager packetManager
    {
        get { return PacketManager.getInstance(); }
    }
    protected PlayerBasicInfoModel playerInfoModel
    {
        // Resolved through ModelManager on each access, so it returns whichever model instance is
        // registered at that moment.
        get { return modelManager.GetModel<PlayerBasicInfoModel>(); }
    }

    protected IMediator RetrieveMediator(string mediatorName)
    {
        return appFacade.RetrieveMediator(mediatorName);
    }

    protected string GetLangValue(string key)
    {
        return dataManager.parseLanSymbol(key);
    }
}
