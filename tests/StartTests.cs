using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameBeginsWithWhatStartNewGameGives()
    {
        GameManager GM = Play.NewGame("Bob");

        Assert.Equal("Bob", GM.player.username);
        Assert.Equal(10, GM.player.GetResource(ResourceType.mullets).amount);
        Assert.Equal(1, GM.player.GetResource(ResourceType.mullets5).amount);
        Assert.Equal(1, GM.player.GetResource(ResourceType.mullets6).amount);
        Hero starter = Assert.Single(GM.player.heroes);
        Assert.Contains(starter, GM.adventureMgr.adventureParty.heroes);
        Assert.Equal(GM.exploreGroup, GM.currentTab);
        Assert.Empty(EngineHost.Errors);
    }
}
