using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs. The balance is shown when it starts and after each
/// change, through the GarageGUIController on the same object when there is one.
/// </summary>
public class PlayerMoney : MonoBehaviour
{
    public Color addColor = new Color(0f, 1f, 0f);
    public Color spendColor = new Color(1f, 0f, 0f);

    private GarageGUIController guiController;

    private void Awake()
    {
        guiController = GetComponent<GarageGUIController>();
    }

    private void Start()
    {
        if (guiController)
        {
            guiController.ShowMoney(GetMoney().ToString());
        }
    }

    public int GetMoney()
    {
        return PlayerPrefs.GetInt("Money", 0);
    }

    /// <summary>
    /// A negative amount spends.
    /// </summary>
    public void AddMoney(int amount)
    {
        PlayerPrefs.SetInt("Money", GetMoney() + amount);
        if (guiController)
        {
            guiController.ShowMoney(GetMoney().ToString(), amount < 0 ? spendColor : addColor);
        }
    }
}
