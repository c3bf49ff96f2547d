using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SignInChooseServerCreateRoleReachesMainPage()
    {
        using (TestGame game = new TestGame())
        {
            MainPage page = game.EnterMainPage();
            Assert.Equal("等级：1级", TestGame.Text("MainPage(Clone)/levelLabel"));
            Assert.Equal(ModelManager.Instance.GetModel<RoleModel>().mainRole.name, TestGame.Text("MainPage(Clone)/nameLabel"));
            Assert.Equal("1", EldaRaSDK.AreaId);
            Assert.Equal("1", EldaRaSDK.RoleLevel);
            Assert.Null(TestGame.Find("NewCreateRoleContent(Clone)"));
        }
    }
}
