using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The shipped game data (Assets/Bundles) read the way the download hands it over: one TextAsset per
// asset, keyed by the names VMStartController.abData/abLang load, on the "Panel" VMStartController.
[Collection("Engine")]
public class GameDataTests
{
    static readonly string[] DataNames =
    {
        "evip", "worldconfig", "espendtable", "ebattlearmy", "ebattleboss", "eresourceproduct", "etaxevent", "etrainingtype",
        "ecashshopitem", "eshopitem", "edispatchdealer", "etreasureboxitem", "enormalitem", "epartsitem",
        "esenatequest", "treasureboxconfig", "eship", "eplundertype", "ecolonybattle", "emedalshopitem", "ecolonycity",
        "eroulette", "esummereventcity", "ecolonyitem", "prohibited words", "ebattlenpc", "ebossarmy", "eeventa",
        "eeventb", "ehero", "equest", "eseason", "eskill", "esoldier", "summereventconfig", "taxconfig", "uilargepopup",
        "ejewelry", "ejewelrygrade", "soldierstatconfig", "shipconfig", "questconfig", "investmentconfig", "etuto", "etrainingtime",
        "etrainingneedresource", "etrainingexp", "etrade", "esoldiertype", "esoldiertitle", "esoldierconsume", "eskilltype",
        "eshipworkerskilltype", "eshipworkerlevel", "eshipworkerexp", "eshipworkeraddskill", "eshipmakemode", "esavelimit", "eresearchtype",
        "eresearchdeveloptime", "eresearchdevelopexploit", "eresearch", "ereinforcement", "erandomtable", "equestgroup",
        "equestcleartype", "eplayertitle", "epartstype", "epartssubstat", "epartsmainstat", "emarket", "emaileventtype",
        "eitemstattype", "ehostility", "eheroresetstat", "eheroexp", "eharbornpc", "eharbor", "eguildtitle",
        "eguildresearchdevelopcoin", "eguildresearch", "eguildmarklevel", "eexplosive", "eeventrequitalpn", "ecolonytype",
        "ecitytype", "ecity", "ebuildingdeveloptime", "ebuildingdevelopcoin", "ebuilding", "ebattleformation", "ebattlecity",
        "eartisanevent", "eartisan", "colonyconfig", "battleconfig", "artisanconfig", "colosseumconfig", "ecolosseumitem",
        "ecolosseumrandom", "ecolosseumrequital", "ecolosseumrequitaltype", "ecolosseumreturntype", "ecolosseumshopitem",
        "eitemgrade", "ehighroulette", "esuspension", "efameranking", "ecolonyranking", "ejartable", "esetitem", "eitemaddabilitytype", "playerconfig", "ebarvisit"
    };

    static readonly string[] LangNames =
    {
        "lang_en", "lang_ja", "lang_es", "lang_de", "lang_ru", "lang_pt_br", "lang_fr", "lang_it", "lang_id", "lang_th", "lang_vi",
        "lang_cn_s", "lang_cn_t", "lang_kr", "agree_k"
    };

    [Fact]
    public void ConstructorReadsTheShippedData()
    {
        string root = Path.GetFullPath(System.AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(root, "Assets")))
            root = Path.GetDirectoryName(root);

        EngineHost.Reset();
        EngineHost.AssetsRoot = Path.Combine(root, "Assets");
        var start = new GameObject("Panel").AddComponent<VMStartController>();
        start.TextAssetList = new SortedList();
        foreach (string name in DataNames)
            start.TextAssetList.Add(name, Bundled("data", name));
        foreach (string name in LangNames)
            start.TextAssetList.Add(name, Bundled("lang", name));

        GameDataManager gd = GameDataManager.GetInstance();

        Assert.Equal(25, gd.GetAllBuildingSize());
        Assert.Equal("City Hall", gd.GetLang(gd.GetBuilding(1).Name));
        Assert.Equal("VBuild0", gd.GetIdxToBuildingData(1).ObjName);
        Assert.Equal(100, gd.GetBuildingUpgradeCoin(1, 1));
        Assert.Equal(50, gd.GetHeroData(1).LeaderShip);
        Assert.Equal(20, gd.GetCity(1).LevelLimit);
        EngineHost.Reset();
    }

    // Resources reads a file under Assets/ as a TextAsset named after the file, as the bundle does.
    static TextAsset Bundled(string bundle, string name)
    {
        return (TextAsset)Resources.Load("../Bundles/" + bundle + "/" + name, typeof(TextAsset));
    }
}
