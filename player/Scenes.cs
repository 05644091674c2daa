// The scenes that Unity would load from its editor, built in code with the objects, components,
// field values and wiring that such a scene holds (../shared/scenes.md).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public static class Scenes
{
    /// <summary>
    /// Car relies on this order: index 0 for spoilers, 1 for rims, 2 for textures and 3, carbodys,
    /// for the parts that carry LengthSetting. Garage also makes one tuning button for each entry.
    /// </summary>
    static readonly CarPartCategory.CarPartCategories[] categories = {
        CarPartCategory.CarPartCategories.spoilers, CarPartCategory.CarPartCategories.rims,
        CarPartCategory.CarPartCategories.textures, CarPartCategory.CarPartCategories.carbodys };

    /// <summary>
    /// The four names TrackN0 to TrackN3 share one builder, and Track tells CheckExploredTracks
    /// that there are four.
    /// </summary>
    public static void Register()
    {
        Host.scenes["menu"] = Menu;
        Host.scenes["garage"] = Garage;
        for (int i = 0; i < 4; i++) Host.scenes["TrackN" + i] = Track;
    }

    // Made once when the player starts and kept across scenes.
    public static void Services()
    {
        // Host.Build makes these before the first scene is loaded, and AdsManager's Awake makes
        // this instance AdsManager.Instance.
        AdsManager ads = Add<AdsManager>("AdsManager");
        ads.market = AdsManager.Market.Google;
        SocialInstance social = Add<SocialInstance>("SocialInstance");
        social.Nickname = Environment.GetEnvironmentVariable("SOCIAL_NICKNAME");
        // A component passed to DontDestroyOnLoad keeps its whole root GameObject, so both objects
        // outlive later scene loads.
        UnityEngine.Object.DontDestroyOnLoad(ads);
        UnityEngine.Object.DontDestroyOnLoad(social);
    }

    static void Menu()
    {
        MainMenuController menu = Add<MainMenuController>("Menu");
        menu.garageLevel = "garage";
        menu.googlePlayLink = "https://example.com/our-games";
        menu.vkLink = "";
        menu.fbLink = "https://example.com/fb-group";
        // LoadingPanel and ExitPanel start hidden. Their buttons are then not active in hierarchy,
        // so Player refuses to click ExitOk until ExitPanel is shown.
        GameObject panel = menu.menuPanel = Obj("MenuPanel");
        menu.loadingPanel = Obj("LoadingPanel", null, false);
        menu.loginPanel = Obj("LoginPanel");
        menu.exitPanel = Obj("ExitPanel", null, false);
        menu.edtNickname = Add<InputField>("Nickname", menu.loginPanel);
        Btn("Play", panel, menu.OnBtnPlay);
        Btn("Garage", panel, menu.OnBtnGarage);
        Btn("More", panel, menu.OnBtnMore);
        menu.btnRate = Btn("Rate", panel, menu.OnBtnRate);
        menu.btnTryOurGames = Btn("TryOurGames", panel, menu.OnBtnMore);
        Btn("Vk", panel, menu.OnBtnVk);
        Btn("Fb", panel, menu.OnBtnFb);
        Btn("Exit", panel, menu.OnBtnExit);
        Btn("ExitOk", menu.exitPanel, menu.OnBtnExitOk);
        Btn("ExitNo", menu.exitPanel, () => menu.exitPanel.SetActive(false));
        Btn("ExitTryOurGames", menu.exitPanel, menu.OnBtnExitTryOurGames);
        Btn("LoginOk", menu.loginPanel, menu.EnteredNickname);
        Btn("LoginBack", menu.loginPanel, menu.OnBtnExitToMenu);

        // Title and Background are scene roots outside MenuPanel, so hiding the panel leaves them
        // shown.
        Text title = Add<Text>("Title");
        title.text = "CAR GARAGE";
        title.gameObject.AddComponent<GuiDoFade>();
        GameObject background = new GameObject("Background", typeof(RectTransform));
        background.AddComponent<Image>();
        background.AddComponent<GuiDoMove>();

        GameObject settings = Obj("Settings");
        ToggleCarDamage shadows = settings.AddComponent<ToggleCarDamage>();
        Toggle shadowsToggle = Add<Toggle>("ShadowsToggle", settings);
        // toggleCarDamage points at the ShadowsToggle object, and each change of that toggle's
        // value is passed to OnCarDamageToggle.
        shadows.toggleCarDamage = shadowsToggle.gameObject;
        shadowsToggle.onValueChanged.AddListener(shadows.OnCarDamageToggle);
        ToggleControls controls = settings.AddComponent<ToggleControls>();
        Toggle[] toggles = { Add<Toggle>("GSensorToggle", settings), Add<Toggle>("ArrowsToggle", settings), Add<Toggle>("WheelToggle", settings) };
        controls.toggleGSensor = toggles[0].gameObject;
        controls.toggleArrows = toggles[1].gameObject;
        controls.toggleWheel = toggles[2].gameObject;
        for (int i = 0; i < toggles.Length; i++)
        {
            // Each iteration needs its own copy, because the lambdas would otherwise share the for
            // variable and all see its final value, 3.
            int type = i;
            // one toggle group: turning one on turns the others off
            toggles[i].onValueChanged.AddListener(on =>
            {
                // Switching the others off calls their listeners with false, and they return here.
                // For example, turning WheelToggle on sets GSensorToggle and ArrowsToggle off,
                // then selects type 2.
                if (!on) return;
                foreach (Toggle other in toggles) other.isOn = other == toggles[type];
                controls.OnSelectControls(type);
            });
        }
        Btn("SettingsOk", settings, shadows.OnBtnOk);
    }

    static void Garage()
    {
        GameObject main = Obj("Main");
        main.tag = "MAIN";
        // PlayerMoney shares this object with GarageGUIController, so its Awake finds that
        // controller and the balance is shown through it. Host.Build holds back each Awake until
        // the scene is built, so the order of these calls is free.
        GarageController garage = main.AddComponent<GarageController>();
        GarageGUIController gui = main.AddComponent<GarageGUIController>();
        PlayerMoney money = main.AddComponent<PlayerMoney>();
        // The two names differ only in case. Host matches scene names ignoring case, so both lead
        // to the menu scene.
        garage.nextSceneName = "Menu";
        garage.prevSceneName = "menu";

        GameObject canvas = Obj("GarageGUI");
        Btn("Next", canvas, garage.OnBtnNext);
        Btn("Prev", canvas, garage.OnBtnPrev);
        gui.selectBtn = Btn("Select", canvas, garage.OnBtnSelect);
        gui.selectLbl = Obj("SelectLbl", canvas);
        gui.priceLbl = Add<Text>("PriceLbl", canvas).gameObject;
        gui.buyBtn = Btn("Buy", canvas, garage.OnBtnBuy);
        gui.lockIcon = Obj("LockIcon", canvas);
        // Each dialog starts hidden. For example, clicking BuyYes hides DialogBuying and then
        // calls PlayerBuyCar, while BuyNo only hides it.
        gui.dialogBuying = Dialog("DialogBuying", canvas, "BuyYes", garage.PlayerBuyCar, "BuyNo");
        gui.dialogBuyingPart = Dialog("DialogBuyingPart", canvas, "BuyPartYes", garage.PlayerBuyPart, "BuyPartNo");
        gui.dialogNoMoney = Dialog("DialogNoMoney", canvas, "NoMoneyOk", null, null);
        gui.dialogNoVideo = Dialog("DialogNoVideo", canvas, "NoVideoOk", null, null);
        gui.dialogFreeCoins = Dialog("DialogFreeCoins", canvas, "FreeCoinsYes", garage.OnBtnShowRewardedVideo, "FreeCoinsNo");
        // PartPriceLbl and BuyPart are hidden themselves as well as sitting in the hidden
        // PartsPanel, so showing the panel alone still leaves them hidden.
        gui.partsPanel = Obj("PartsPanel", canvas, false);
        gui.partPriceLbl = Add<Text>("PartPriceLbl", gui.partsPanel).gameObject;
        gui.partPriceLbl.SetActive(false);
        gui.partBuyBtn = Btn("BuyPart", gui.partsPanel, garage.OnBtnBuyPart);
        gui.partBuyBtn.SetActive(false);
        gui.partInstalledLbl = Obj("PartInstalledLbl", gui.partsPanel);
        // These are two part buttons, for indices 0 and 1, matching the two parts that Car makes
        // in each category. index copies i so that each button keeps its own value.
        for (int i = 0; i < 2; i++)
        {
            int index = i;
            Btn("Part" + i, gui.partsPanel, () => garage.OnBtnTuningPart(index));
        }
        gui.colorGui = Obj("ColorGui", canvas);
        gui.tuningGui = Obj("TuningGui", canvas);
        // Each button is named by its enum value, for example "spoilers". A foreach variable is
        // fresh on each iteration, so the lambda can capture category directly.
        foreach (CarPartCategory.CarPartCategories category in categories)
        {
            Btn(category.ToString(), gui.tuningGui, () => garage.OnBtnTuning(category));
        }
        gui.rimsBonusGui = Obj("RimsBonusGui", canvas, false);
        gui.colorRimsGui = Obj("ColorRimsGui", canvas, false);
        gui.moneyTxt = Add<Text>("Money", canvas);
        Btn("FreeCoins", canvas, garage.OnBtnFreeCoins);
        Btn("Exit", canvas, garage.OnBtnExit);
        Btn("NextScene", canvas, garage.OnBtnNextScene);
        Btn("PrevScene", canvas, garage.OnBtnPrevScene);

        // One wing prefab is shared: each car's second spoiler and the showroom's spoiler list
        // both use it.
        GameObject wing = Prefab("Wing");
        Color[] palette = { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f), new Color(1f, 1f, 0f) };
        // colorBtns is handed to each car's ColorSetting before it is filled. The loop below fills
        // that same array object, so the cars see the buttons.
        Transform[] colorBtns = new Transform[palette.Length];
        garage.cars = new GameObject[2];
        // Prices come from i * 100: Car0 costs 0 and Car1 costs 100, and both start locked.
        for (int i = 0; i < garage.cars.Length; i++) garage.cars[i] = Car(i, i * 100, palette, colorBtns, wing);
        for (int i = 0; i < colorBtns.Length; i++)
        {
            int n = i;
            colorBtns[i] = Btn("Color" + i, gui.colorGui, () =>
            {
                // A colour button recolours every car, shown or not, with palette entry n. For
                // example, Color1 picks blue.
                foreach (GameObject car in garage.cars) car.GetComponent<ColorSetting>().SetColor(n);
            }).transform;
            colorBtns[i].gameObject.AddComponent<Image>();
        }

        GameObject giftGui = Obj("GiftGui", canvas, false);
        DailyGifts gifts = Add<DailyGifts>("DailyGifts");
        gifts.giftGui = giftGui;
        gifts.days = 3;
        SpawnBonus bonus = Add<SpawnBonus>("SpawnBonus");
        Btn("GiftOk", giftGui, () => { giftGui.SetActive(false); bonus.GoToShowroom(); });
        // The showroom root starts hidden. SpawnBonus gets the canvas as its garage objects and
        // this root as its showroom objects, with a fader for each and the garage's own
        // PlayerMoney.
        GameObject showroom = Obj("Showroom", null, false);
        bonus.spawnSpoilers = Obj("SpawnSpoilers", showroom).transform;
        bonus.spawnRims = Obj("SpawnRims", showroom).transform;
        bonus.spoilers = new[] { wing };
        bonus.rims = new[] { Prefab("Rim1"), Prefab("Rim2") };
        bonus.garageObjs = new[] { canvas };
        bonus.showroomObjs = new[] { showroom };
        bonus.faderGarage = Fader("FaderGarage");
        bonus.faderShowroom = Fader("FaderShowroom");
        bonus.money = money;
        Btn("ShowroomNext", showroom, bonus.OnBtnNext);

        Add<Spinner>("Windmill");
    }

    static GameObject Car(int index, int price, Color[] palette, Transform[] colorBtns, GameObject wing)
    {
        // Each car starts inactive, so none of its components wake until the car is shown.
        GameObject car = Obj("Car" + index, null, false);
        CarLocked locked = car.AddComponent<CarLocked>();
        locked.carLocked = true;
        locked.carPrice = price;
        ColorSetting color = car.AddComponent<ColorSetting>();
        DamageParts damage = car.AddComponent<DamageParts>();
        car.AddComponent<MeshDeformation>();
        GameObject body = Obj("Body", car);
        // The chained assignment's value is the new Material itself, so carMaterial and the body's
        // renderer hold one and the same object.
        color.carMaterial = body.AddComponent<Renderer>().material = new Material("CarPaint");
        color.carColor = palette[0];
        color.cubemap = new Cubemap { name = "GarageCubemap" };
        color.colorableParts = new[] { body.transform };
        color.carColors = palette;
        color.colorBtns = colorBtns;
        color.btnOpacity = 0.8f;
        damage.deformMeshesList = new List<MeshFilter> { body.AddComponent<MeshFilter>() };

        GameObject chassis = Obj("Chassis", car);
        Renderer[] wheels = { Add<Renderer>("WheelL", chassis), Add<Renderer>("WheelR", chassis) };
        foreach (Renderer wheel in wheels) wheel.material = new Material("Rim");
        GameObject mount = Obj("MountPoint", chassis);
        mount.transform.localPosition = new Vector3(0f, 1f, -2f);
        // The stock spoiler hangs under Body, and spoiler part 0 names it as its original part.
        // Spoiler part 1, at a price of 50, mounts the wing prefab at MountPoint and uses the
        // car's material.
        GameObject stockSpoiler = Obj("StockSpoiler", body);

        GameObject parts = Obj("Parts", car);
        GameObject spoilers = Category(parts, categories[0]);
        Part(spoilers, 0, 0).AddComponent<OriginalPart>().originalPart = new[] { stockSpoiler.transform };
        ReplaceablePart replaceable = Part(spoilers, 1, 50).AddComponent<ReplaceablePart>();
        replaceable.tuningPart = wing.transform;
        replaceable.mountPoint = mount.transform;
        replaceable.chassis = chassis.transform;
        replaceable.colorSetting = color;
        replaceable.useCarMaterial = true;

        GameObject rims = Category(parts, categories[1]);
        GameObject textures = Category(parts, categories[2]);
        GameObject suspension = Category(parts, categories[3]);
        string[] looks = { "Stock", "Sport" };
        // Each pass makes one rim, texture and suspension part. For "Sport" (i = 1), these cost
        // 30, 40 and 20, with wheelDeltaPosY 0.1. For "Stock" (i = 0), all three cost 0 and the
        // delta is 0.
        for (int i = 0; i < looks.Length; i++)
        {
            GameObject rim = Part(rims, i, i * 30);
            foreach (Renderer wheel in wheels)
            {
                // One MaterialPart is added per wheel, both on the same part object, so the rim
                // part holds an entry for each wheel's transform.
                MaterialPart material = rim.AddComponent<MaterialPart>();
                material.material = new Material("Rim" + looks[i]);
                material.materialModel = wheel.transform;
                material.colorSetting = color;
            }
            TexturedPart textured = Part(textures, i, i * 40).AddComponent<TexturedPart>();
            textured.tuningTexture = new Texture { name = looks[i] };
            textured.tuningIlluminTexture = new Texture { name = looks[i] + "Illum" };
            textured.texturingModel = body.transform;
            LengthSetting length = Part(suspension, i, i * 20).AddComponent<LengthSetting>();
            length.wheelDeltaPosY = i * 0.1f;
            length.chassis = chassis.transform;
        }
        return car;
    }

    static GameObject Category(GameObject parts, CarPartCategory.CarPartCategories name)
    {
        CarPartCategory category = Add<CarPartCategory>(name + "Parts", parts);
        category.carPartCategoryName = name;
        return category.gameObject;
    }

    // The stock part is the first of its category.
    static GameObject Part(GameObject category, int index, int price)
    {
        // The category is read from the parent's CarPartCategory, so the parent must come from
        // Category. Names come out as the category plus the index, for example "rims1".
        CarPartCategory.CarPartCategories name = category.GetComponent<CarPartCategory>().carPartCategoryName;
        CommonPart part = Add<CommonPart>(name.ToString() + index, category);
        part.carPartCategoryName = name;
        part.carPartIndex = index;
        part.price = price;
        return part.gameObject;
    }

    static void Track()
    {
        Add<CheckExploredTracks>("Track").tracksCount = 4;
        GameObject car = Obj("PlayerCar");
        car.AddComponent<CarController>();
        car.AddComponent<InputManager>();
        CollectableEffectMaxSpeed speed = Add<CollectableEffectMaxSpeed>("SpeedBonus");
        speed.maxSpeedMultiplier = 1.5f;
        speed.lifetime = 5f;
        Add<Spinner>("Windmill");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject Btn(string name, GameObject parent, Action onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    // Each of its buttons closes it; the first one also does what it says.
    static GameObject Dialog(string name, GameObject parent, string yes, Action onYes, string no)
    {
        GameObject dialog = Obj(name, parent, false);
        // The dialog is hidden before onYes runs, so a handler that shows this dialog again leaves
        // it open. A null onYes makes the button only close it.
        Btn(yes, dialog, () => { dialog.SetActive(false); if (onYes != null) onYes(); });
        if (no != null) Btn(no, dialog, () => dialog.SetActive(false));
        return dialog;
    }

    static GameObject Prefab(string name)
    {
        // Host.Prefab takes the object out of the scene roots, so it gets no messages and Player's
        // lookups and show never see it.
        GameObject prefab = Host.Prefab(Obj(name));
        prefab.AddComponent<Renderer>().material = new Material(name);
        prefab.AddComponent<MeshFilter>();
        return prefab;
    }

    static GameObject Fader(string name)
    {
        Image image = Add<Image>(name);
        // Black with alpha 0, so the fader starts fully transparent until LevelLoadFade changes
        // this Image's colour.
        image.color = new Color(0f, 0f, 0f, 0f);
        image.gameObject.AddComponent<LevelLoadFade>();
        return image.gameObject;
    }
}
