using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunWritesDefaultsAndPlayOpensTheFirstLevel()
    {
        Start();
        Assert.Equal("Menu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("S1level"));
        Assert.Equal("locked", PlayerPrefs.GetString("Stage2"));
        Assert.Equal("ON", PlayerPrefs.GetString("Music"));
        Assert.Equal(3, PlayerPrefs.GetInt("RewardedV"));

        Do("tap 0 -2.64", "wait 12");

        Assert.Equal("SampleScene", Scene);
        Assert.Equal((1, 1), (Variables.Stage, Variables.StageLv));
        Assert.Equal(new Vector3(-5.63f, 6.25f, -3), Find("player,0,0").transform.position);
        Assert.Empty(Engine.Errors);
    }
}
