using UnityEngine;
using Xunit;

// The shipped game data (Assets/Bundles), downloaded by the start level as the game does it, read by GameDataManager.
[Collection("Engine")]
public class GameDataTests
{
    [Fact]
    public void ConstructorReadsTheShippedData()
    {
        // A phone set to a decimal-comma language reads the tables' decimals the same.
        var before = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Download.StartLevel();
        System.Globalization.CultureInfo.CurrentCulture = before;

        GameDataManager gd = GameDataManager.GetInstance();

        Assert.Equal(25, gd.GetAllBuildingSize());
        Assert.Equal("City Hall", gd.GetLang(gd.GetBuilding(1).Name));
        Assert.Equal("VBuild0", gd.GetIdxToBuildingData(1).ObjName);
        Assert.Equal(100, gd.GetBuildingUpgradeCoin(1, 1));
        Assert.Equal(50, gd.GetHeroData(1).LeaderShip);
        Assert.Equal(70, gd.GetCity(1).LevelLimit);
        Assert.Equal(1.5f, gd.GetAllTrainingTimeData()[1].NeedCoinPN);
        EngineHost.Reset();
    }

}
