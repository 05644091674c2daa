/*
 * Runs the garage scene: it cycles through the car objects and keeps the browsed index apart from
 * the selected index saved in PlayerPrefs. It drives GarageGUIController to show lock, price,
 * select and tuning controls. Buying takes two steps: OnBtnBuy and OnBtnBuyPart only compare the
 * coins held by PlayerMoney with the price and open a dialog, then PlayerBuyCar or PlayerBuyPart
 * take the coins and record the unlock. Car unlocks persist as PlayerPrefs keys named Car, then
 * the index, then Open. OnBtnTuning has to run before the part handlers, because they read the
 * category it stores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class GarageController : MonoBehaviour 
{
    public GameObject[] cars;
    public string nextSceneName;
    public string prevSceneName;

    public int freeCoinsReward = 1000;

    private int curCarIndex;
    private int selCarIndex;

    private string menuSceneName = "menu";

    private GarageGUIController guiController;
    private PlayerMoney money;

    private CarPartCategory curCategory;
    private int curPartIndex;

    private void Awake()
    {
        guiController = GetComponent<GarageGUIController>();
        money = GetComponent<PlayerMoney>();
    }

    private void Start()
    {
        selCarIndex = PlayerPrefs.GetInt("SelectedCarIndex", 0);            //get index of selected car
        // A saved index beyond the current car list, for example 5 with three cars, is reset to 0
        // and saved back.
        if (selCarIndex >= cars.Length)
        {
            selCarIndex = 0;
            PlayerPrefs.SetInt("SelectedCarIndex", 0);
        }
        curCarIndex = selCarIndex;
        
        ShowCar(curCarIndex);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(menuSceneName);
        }
    }

    public void OnBtnExit()
    {
        Application.LoadLevel(menuSceneName);
    }

    public void OnBtnNext()
    {
        curCarIndex++;
        // Wraps past the last car: with four cars, index 3 goes to 4 and is reset to 0.
        if (curCarIndex == cars.Length)
        {
            curCarIndex = 0;
        }
        
        ShowCar(curCarIndex);
    }
    
    public void OnBtnPrev()
    {
        curCarIndex--;
        // Wraps the other way: from 0 the index goes to -1 and then to the last car.
        if (curCarIndex == -1)
        {
            curCarIndex = cars.Length-1;
        }

        ShowCar(curCarIndex);
    }

    public void OnBtnBuy()
    {
        int curMoney = money.GetMoney();
        int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;

        if (curMoney >= carPrice)
        {
            guiController.dialogBuying.SetActive(true);
        }
        else
        {
            guiController.dialogNoMoney.SetActive(true);
        }
    }

    public void OnBtnTuning(CarPartCategory.CarPartCategories category)
    {
        // If several categories share the name, the last one found wins; if none matches, the
        // previously stored category stays current.
        foreach (CarPartCategory partCategory in cars[curCarIndex].GetComponentsInChildren<CarPartCategory>())
        {
            if (partCategory.carPartCategoryName == category)
            {
                curCategory = partCategory;
            }
        }
        guiController.partsPanel.SetActive(true);
    }

    public void OnBtnTuningPart(int index)
    {
        curPartIndex = index;
        // The chosen part is tried on, the other parts of its category are taken off.
        for (int i = 0; i < curCategory.parts.Length; i++)
        {
            curCategory.parts[i].SendMessage("OnBtnPart", i == index);
        }

        // An unlocked part becomes the installed one at once, while a locked part is only
        // previewed with its price and buy button.
        if (curCategory.parts[index].unlocked)
        {
            curCategory.installedPartIndex = index;
            guiController.ShowInstalled();
        }
        else
        {
            guiController.ShowPartPrice(curCategory.parts[index].price.ToString());
        }
    }

    public void OnBtnBuyPart()
    {
        // Only opens the confirmation dialog. Coins are deducted later in PlayerBuyPart.
        if (money.GetMoney() >= curCategory.parts[curPartIndex].price)
        {
            guiController.dialogBuyingPart.SetActive(true);
        }
        else
        {
            guiController.dialogNoMoney.SetActive(true);
        }
    }

    public int CurCarIndex
    {
        get
        {
            return curCarIndex;
        }
    }

    public void FreeCoinsReward()
    {
        money.AddMoney(freeCoinsReward);
    }
    
    public void OnBtnFreeCoins()
    {
        Analytics.CustomEvent("DLG_FreeCoins_SHOW");
        guiController.ShowDialogFreeCoins();
    }

    public void OnBtnShowRewardedVideo()
    {
        Analytics.CustomEvent("DLG_FreeCoins_YES");
        if(AdsManager.Instance)
            if (!AdsManager.Instance.ShowAdsReward())
    	        guiController.ShowDialogNoVideo();
    }

    public void OnBtnSelect()
    {
        Analytics.CustomEvent("SelectCar_"+curCarIndex);
        selCarIndex = curCarIndex;
        PlayerPrefs.SetInt("SelectedCarIndex", selCarIndex);
        ShowCar(curCarIndex);
    }

    private void ShowCar(int index)
    {
        foreach (GameObject o in cars)                  //disable all cars
        {
            o.SetActive(false);
        }

        cars[index].SetActive(true);                    //enable current car

        guiController.partsPanel.SetActive(false);      //disable panel with parts
        // Tuning buttons show only for unlocked cars, and CheckCarLock also sets the lock or
        // select controls along the way.
        guiController.ShowTuningButtons(!CheckCarLock());

    }

    private bool CheckCarLock()
    {
        CarLocked carLocked = cars[curCarIndex].GetComponent<CarLocked>();

        // Only a car still marked locked rereads PlayerPrefs, so once unlocked in memory it is not
        // locked again here.
        if (carLocked.carLocked)
        {
            carLocked.carLocked = IsCarLocked();
        }
        
        if (carLocked.carLocked)
        {
            guiController.CarLocked(true);
            guiController.SetPrice(carLocked.carPrice);
        }
        else
        {
            guiController.CarLocked(false);
            CheckCarSelect();
        }
        
        return carLocked.carLocked;
    }

    private bool IsCarLocked()
    {
        // Any stored value other than 0 counts as open.
        int isOpen = PlayerPrefs.GetInt("Car" + curCarIndex + "Open", 0);

        if (isOpen == 0)
        {
            return true;
        }

        return false;
    }

    private void CheckCarSelect()
    {
        guiController.DisabledAll();
        if (curCarIndex == selCarIndex)
        {
            guiController.CarSelected(true);
        }
        else
        {
            guiController.CarSelected(false);
        }
    }

    public void PlayerBuyCar()
    {
        Analytics.CustomEvent("BuyCar_" + curCarIndex);
        int price = cars[curCarIndex].GetComponent<CarLocked>().carPrice;
        // Adding a negative amount takes the price; the affordability check happened earlier in
        // OnBtnBuy.
        money.AddMoney(-price);
        PlayerPrefs.SetInt("Car" + curCarIndex + "Open", 1);
        // The unlock is saved before counting, so buying the last locked car makes the count equal
        // the number of cars.
        CheckUnlockedCars();
        cars[curCarIndex].GetComponent<CarLocked>().carLocked = false;
        ShowCar(curCarIndex);
    }

    private void CheckUnlockedCars()
    {
        int countOpen = 0;
        for (int i = 0; i < cars.Length; i++)
        {
            if (PlayerPrefs.GetInt("Car" + i + "Open", 0) == 1)
            {
                countOpen++;
            }
        }

        // The achievement is requested only when every car's key is 1, and only if a
        // SocialInstance exists.
        if (countOpen == cars.Length)
        {
            if (SocialInstance.Instance)
            {
                SocialInstance.Instance.UnlockAchievement("ACHIEVEMENT_CAR_COLLECTOR_ID");
            }
        }
    }
    
    public void PlayerBuyCoins(int amount)
    {
        Analytics.CustomEvent("BuyCoins_" + amount);
        money.AddMoney(amount);
        
        // Any coin purchase also switches ads off.
        if(AdsManager.Instance)
		   AdsManager.Instance.TurnAdsOff();
    }
    
    public void PlayerBuyPart()
    {
        // Takes the price, then marks the part unlocked both through the category and on the part
        // itself before hiding its price and buy button.
        money.AddMoney(-curCategory.parts[curPartIndex].price);
        curCategory.UnlockedPart(curPartIndex);
        curCategory.parts[curPartIndex].unlocked = true;
        guiController.ShowInstalled();
    }

    public Transform GetCarTransform()
    {
        return cars[curCarIndex].transform;
    }

    public void OnBtnNextScene()
    {
		// The next scene loads through PhotonNetwork, while the previous one loads through
		// SceneManager.
		PhotonNetwork.LoadLevel(nextSceneName);
    }

    public void OnBtnPrevScene()
    {
        SceneManager.LoadScene(prevSceneName);
    }
}
