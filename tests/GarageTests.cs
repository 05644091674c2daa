/*
 * Tests the garage scene end to end through the player. Run feeds it commands such as loading a
 * scene, clicking an object by name, pressing a key or waiting some seconds. It returns the
 * printed lines, which the tests search for achievement, analytics and scene messages. Assertions
 * then read named objects, label text, colours, materials and PlayerPrefs values. The tests expect
 * the money to be 0 at the start of each fact, so those that buy anything first call
 * FreeCoinsReward, which adds 1000.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : PlayerTest
{
    public GarageTests()
    {
        // xUnit makes a new instance for each fact, so every test begins in a freshly loaded
        // garage.
        Run("load garage");
    }

    static GarageController Garage()
    {
        return Find("Main").GetComponent<GarageController>();
    }

    static string Label(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void BrowsingWrapsAroundAndShowsLockedOrOpenCars()
    {
        // The first car is locked and costs 0, so even it has to be bought before it can be
        // selected or tuned.
        Assert.True(Shown("Car0") && Shown("Buy") && Shown("LockIcon"));
        Assert.Equal("price : 0", Label("PriceLbl"));
        Assert.False(Shown("Select") || Shown("TuningGui"));

        // Prev from Car0 wraps round to Car1. After Car0 is bought, two Next clicks go Car0 to
        // Car1 and back to Car0, which shows that the list holds two cars.
        Run("click Prev");
        Assert.True(Shown("Car1"));
        Assert.False(Shown("Car0"));
        Assert.Equal("price : 100", Label("PriceLbl"));
        Run("click Next", "click Buy", "click BuyYes");
        Assert.True(Shown("Car0") && Shown("SelectLbl") && Shown("TuningGui"));
        Assert.False(Shown("Buy") || Shown("LockIcon") || Shown("PriceLbl"));
        Run("click Next", "click Next");
        Assert.True(Shown("Car0"));
    }

    [Fact]
    public void BuyingACarTakesItsPriceAndKeepsItOpen()
    {
        // Car1 costs 100 against 0 money, so only the no-money dialog opens.
        Run("click Next", "click Buy");
        Assert.True(Shown("DialogNoMoney"));
        Assert.False(Shown("DialogBuying"));
        Run("click NoMoneyOk");

        Garage().FreeCoinsReward();
        Run("click Buy");
        Assert.True(Shown("DialogBuying"));
        // After the reward, 1000 - 100 leaves 900. The collector achievement appears only once
        // Car0, which is free, is opened as well, so both cars are open.
        Assert.DoesNotContain("achievement: ACHIEVEMENT_CAR_COLLECTOR_ID", Run("click BuyYes"));
        Assert.Equal(900, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Open"));
        Assert.True(Shown("Select"));
        Assert.False(Shown("Buy"));

        Assert.Contains("achievement: ACHIEVEMENT_CAR_COLLECTOR_ID", Run("click Next", "click Buy", "click BuyYes"));
    }

    [Fact]
    public void SelectedCarIsShownFirstNextTimeUnlessPastTheCars()
    {
        Garage().FreeCoinsReward();
        Run("click Next", "click Buy", "click BuyYes", "click Select");
        Assert.True(Shown("SelectLbl"));
        // Reloading starts on the selected car, Car1.
        Run("load garage");
        Assert.True(Shown("Car1"));

        // Index 2 lies past the two cars (0 and 1), so the garage falls back to Car0. Reading with
        // a default of 2 proves that the stored value was reset to 0 rather than deleted.
        PlayerPrefs.SetInt("SelectedCarIndex", 2);
        Run("load garage");
        Assert.True(Shown("Car0"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCarIndex", 2));
    }

    [Fact]
    public void MoneyIsShownFlashingOnEachChangeAndKept()
    {
        Assert.Equal("0", Label("Money"));
        Garage().FreeCoinsReward();
        Assert.Equal("1000", Label("Money"));
        // The label flashes green when the money rises and red when it falls. It is white again
        // once 1.1 seconds have passed, and the amount survives a reload.
        Assert.Equal(new Color(0f, 1f, 0f), Find("Money").GetComponent<Text>().color);
        Run("click Next", "click Buy", "click BuyYes");
        Assert.Equal("900", Label("Money"));
        Assert.Equal(new Color(1f, 0f, 0f), Find("Money").GetComponent<Text>().color);
        Run("wait 1.1");
        Assert.Equal(Color.white, Find("Money").GetComponent<Text>().color);
        Run("load garage");
        Assert.Equal("900", Label("Money"));
    }

    [Fact]
    public void FreeCoinsFindNoVideoAndTheAdCallbackPays()
    {
        // Accepting free coins logs the analytics event, but with no video available the no-video
        // dialog opens. The reward callback, called directly, still pays 1000.
        Assert.Contains("analytics: DLG_FreeCoins_YES", Run("click FreeCoins", "click FreeCoinsYes"));
        Assert.True(Shown("DialogNoVideo"));
        Garage().FreeCoinsReward();
        Assert.Equal("1000", Label("Money"));
    }

    [Fact]
    public void BuyingCoinsAddsThemAndTurnsAdsOff()
    {
        // Buying 500 coins from 0 shows 500 and also switches the ads off.
        Garage().PlayerBuyCoins(500);
        Assert.Equal("500", Label("Money"));
        Assert.True(AdsManager.Instance.adsOff);
    }

    [Fact]
    public void LeavingLoadsTheMenuOrThePreviousScene()
    {
        // Each exit prints the menu scene; the garage is reloaded before each one because the
        // previous command left it.
        Assert.Contains("scene: menu", Run("key Escape"));
        Assert.Contains("scene: menu", Run("load garage", "click Exit"));
        Assert.Contains("scene: menu", Run("load garage", "click NextScene"));
        Assert.Contains("scene: menu", Run("load garage", "click PrevScene"));
    }

    [Fact]
    public void PaintingColoursTheBodyOnItsOwnMaterial()
    {
        Run("click Buy", "click BuyYes", "click Color1");
        ColorSetting car = Find("Car0").GetComponent<ColorSetting>();
        Material own = Find("Body").GetComponent<Renderer>().sharedMaterial;
        // The body renderer holds its own copy of the car material. Blue is set on that copy and
        // the cubemap goes on _Cube, while the shared carMaterial still reads white.
        Assert.NotSame(car.carMaterial, own);
        Assert.Equal(new Color(0f, 0f, 1f), own.GetColor("_Color"));
        Assert.Same(car.cubemap, own.GetTexture("_Cube"));
        Assert.Equal(Color.white, car.carMaterial.GetColor("_Color"));
        // The other swatch, Color2, is expected to be yellow at alpha 0.8.
        Assert.Equal(new Color(1f, 1f, 0f, 0.8f), Find("Color2").GetComponent<Image>().color);
    }

    [Fact]
    public void DailyGiftShowsTheNextDayAfterADayUpToTheLast()
    {
        // The gift shows on the first load and stays hidden on a second load the same day.
        Assert.True(Shown("GiftGui"));
        Run("load garage");
        Assert.False(Shown("GiftGui"));
        for (int day = 2; day <= 4; day++)
        {
            // Backdating the last visit by 25 hours makes a day pass. Days 2 and 3 show the gift;
            // on day 4 it stays hidden and the stored day stays capped at 3.
            SecureValues.SetDateLate(DateTime.Now.AddHours(-25).ToString());
            Run("load garage");
            Assert.Equal(day <= 3, Shown("GiftGui"));
            Assert.Equal(Math.Min(day, 3), SecureValues.GetCurDay());
        }

        // Once the stored day is past the last one, the DailyGifts component is switched off.
        SecureValues.SetCurDay("4");
        Run("load garage");
        Assert.False(Find("DailyGifts").GetComponent<DailyGifts>().enabled);
    }

    [Fact]
    public void ShowroomShowsTheDaysSpoilerThenItsRimAndGivesDayOneCoins()
    {
        // Accepting the gift pays the day-one 100 coins and, 1.1 seconds later, opens the showroom
        // with that day's spoiler while hiding the garage GUI.
        Run("click GiftOk", "wait 1.1");
        Assert.Equal("100", Label("Money"));
        Assert.True(Shown("Showroom") && Shown("Wing(Clone)"));
        Assert.False(Shown("GarageGUI"));

        // Ten seconds on, the spoiler clone is destroyed and the rim clone takes its place.
        Run("wait 10");
        Assert.Null(Find("Wing(Clone)"));
        Assert.True(Shown("Rim1(Clone)"));
        // Two Next clicks and 1.1 seconds close the showroom, destroy the rim and bring back the
        // garage. A further 10 seconds must not create the rim again.
        Run("click ShowroomNext", "click ShowroomNext", "wait 1.1");
        Assert.Null(Find("Rim1(Clone)"));
        Assert.True(Shown("GarageGUI"));
        Assert.False(Shown("Showroom"));
        Run("wait 10");
        Assert.Null(Find("Rim1(Clone)"));
    }

    [Fact]
    public void TryingOnAPartShowsItOnTheCarUntilAnotherIsChosen()
    {
        Run("click Buy", "click BuyYes", "click spoilers", "click Part1");
        // The spoiler costs 50. The wing is cloned under Chassis, coloured red, and replaces the
        // stock spoiler.
        Assert.Equal("price : 50", Label("PartPriceLbl"));
        Assert.True(Shown("BuyPart"));
        Transform wing = Find("Wing(Clone)").transform;
        Assert.Same(Find("Chassis").transform, wing.parent);
        Assert.Equal(new Color(1f, 0f, 0f), wing.GetComponent<Renderer>().sharedMaterial.GetColor("_Color"));
        Assert.False(Shown("StockSpoiler"));
        Run("click Part0");
        Assert.False(Shown("BuyPart") || Shown("Wing(Clone)"));
        Assert.True(Shown("StockSpoiler"));
        Run("click Part1");
        // Choosing the part again reuses the same wing instance rather than cloning a new one.
        Assert.Same(wing, Find("Wing(Clone)").transform);
        Assert.True(Shown("Wing(Clone)"));

        Run("click rims", "click Part1");
        // StartsWith allows for an " (Instance)" suffix on a per-renderer copy of the rim
        // material.
        Assert.StartsWith("RimSport", Find("WheelR").GetComponent<Renderer>().sharedMaterial.name);
        Run("click Part0");
        Assert.StartsWith("RimStock", Find("WheelR").GetComponent<Renderer>().sharedMaterial.name);

        Material body = Find("Body").GetComponent<Renderer>().sharedMaterial;
        Run("click textures", "click Part1");
        // The textures change in place on the body material read beforehand: main and _Illum for
        // Part1, back to Stock for Part0.
        Assert.Equal("Sport", body.mainTexture.name);
        Assert.Equal("SportIllum", body.GetTexture("_Illum").name);
        Run("click Part0");
        Assert.Equal("Stock", body.mainTexture.name);

        Run("click carbodys", "click Part1");
        // The sport body lowers MountPoint from 1 to 0.9.
        Assert.Equal(0.9f, Find("MountPoint").transform.localPosition.y, 0.001f);
        Run("click Part0");
        Assert.Equal(1f, Find("MountPoint").transform.localPosition.y, 0.001f);
    }

    [Fact]
    public void BoughtPartStaysUnlockedForThatCarAlone()
    {
        Run("click Buy", "click BuyYes", "click spoilers", "click Part1", "click BuyPart");
        Assert.True(Shown("DialogNoMoney"));
        Assert.False(Shown("DialogBuyingPart"));
        Run("click NoMoneyOk");

        Garage().FreeCoinsReward();
        Run("click BuyPart");
        Assert.True(Shown("DialogBuyingPart"));
        Run("click BuyPartYes");
        // With 1000 coins the spoiler costs 50, which leaves 950.
        Assert.Equal("950", Label("Money"));
        Assert.False(Shown("BuyPart") || Shown("PartPriceLbl"));
        Run("click Part0", "click Part1");
        Assert.False(Shown("BuyPart"));

        // After a reload the part stays open for Car0. Car1, reached with Next and bought, still
        // offers it for sale.
        Run("load garage", "click spoilers", "click Part1");
        Assert.False(Shown("BuyPart"));
        Run("click Next", "click Buy", "click BuyYes", "click spoilers", "click Part1");
        Assert.True(Shown("BuyPart"));
    }

    [Fact]
    public void DamagePartsSendsItsMeshesToTheDeformationAndResetsThem()
    {
        Run("click Buy", "click BuyYes", "click spoilers", "click Part1");
        GameObject car = Find("Car0");
        MeshDeformation deformation = car.GetComponent<MeshDeformation>();
        car.GetComponent<DamageParts>().SetDamageParts();
        Assert.True(deformation.deformed);
        // The meshes arrive in order, body first and then the tried-on wing. SetNoDamageParts
        // empties the list and clears the flag.
        Assert.Equal(new[] { Find("Body").GetComponent<MeshFilter>(), Find("Wing(Clone)").GetComponent<MeshFilter>() }, deformation.deformMeshes);
        car.GetComponent<DamageParts>().SetNoDamageParts();
        Assert.False(deformation.deformed);
        Assert.Empty(deformation.deformMeshes);
    }

    [Fact]
    public void WindmillTurnsOnceItsDelayHasPassed()
    {
        Quaternion start = Find("Windmill").transform.rotation;
        // After 8.1 seconds the windmill's rotation has changed from its start.
        Run("wait 8.1");
        Assert.NotEqual(start, Find("Windmill").transform.rotation);
    }
}
