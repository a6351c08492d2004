using GameDataEditor;
using UnityEngine;
using Xunit;

public class DataAndShellTests : SceneTest
{
    [Fact]
    public void ChangedDataIsReadBackAfterARestart()
    {
        Start("Cover");
        Main.Sington().GetUserData().money = 1234;
        Example.Start("Cover");
        Assert.Equal(1234, Main.Sington().GetUserData().money);
    }
}
