/*
 * Decodes a register-cycle reply and discards the result, then ends the loading indicator
 * registered under SkillCommand.LOADING_NAME.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class RegestDayCommand : MacroCommand
{
    public static string LOADING_NAME = "RegestDayCommand";
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Packet package = notification.Body as Packet;
        var stream = package.generateStream();
		
        try
        {
            // The decoded value is not kept, and any decode error is swallowed so EndLoading still
            // runs.
            ProtoBuf.Serializer.Deserialize<Activity.HPRegisterCycleRet>(stream);
        }
        catch (System.Exception)
        {
        }
        LoadingMCManager.Instance.EndLoading(SkillCommand.LOADING_NAME);
    }
}
