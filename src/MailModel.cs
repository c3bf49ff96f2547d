/*
 * Holds the mail list handed over at login and counts the mails whose type is 1.
 */
using System.Collections.Generic;

public class MailModel : BaseModel
{
    public static string MAIL_REFRESH = "MailModel.MAIL_REFRESH";

    public List<Player.MailInfo> mails = new List<Player.MailInfo>();

    public void SetMails(List<Player.MailInfo> list)
    {
        // The list is copied, so later changes to the caller's list do not reach the model.
        mails = new List<Player.MailInfo>(list);
    }

    public int getRewardMailSize()
    {
        return mails.FindAll(m => m.type == 1).Count;
    }
}
