using UnityEngine;
using Xunit;

// The shipped game data (Assets/Bundles), downloaded by the start level as the game does it, read by GameDataManager.
[Collection("Engine")]
public class GameDataTests
{
    [Fact]
    public void ConstructorReadsTheShippedData()
    {
        Download.StartLevel();

        GameDataManager gd = GameDataManager.GetInstance();

        Assert.Equal(25, gd.GetAllBuildingSize());
        Assert.Equal("City Hall", gd.GetLang(gd.GetBuilding(1).Name));
        Assert.Equal("VBuild0", gd.GetIdxToBuildingData(1).ObjName);
        Assert.Equal(100, gd.GetBuildingUpgradeCoin(1, 1));
        Assert.Equal(50, gd.GetHeroData(1).LeaderShip);
        Assert.Equal(70, gd.GetCity(1).LevelLimit);
        EngineHost.Reset();
    }

}
