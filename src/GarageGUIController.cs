/*
 * Shows and hides the garage's buttons, labels and dialogs at the garage controller's request and
 * writes the money text. Price labels get a fixed caption in front. A coloured money update
 * flashes the text in that colour for one second before restoring its normal colour.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GarageGUIController : MonoBehaviour 
{
    public GameObject selectBtn;
    public GameObject selectLbl;
    public GameObject priceLbl;
    public GameObject buyBtn;
    public GameObject lockIcon;
    
    public GameObject dialogBuying;
    public GameObject dialogBuyingPart;
    public GameObject dialogNoMoney;
    public GameObject dialogNoVideo;
    public GameObject dialogFreeCoins;

    public GameObject partsPanel;
    public GameObject partPriceLbl;
    public GameObject partBuyBtn;
    public GameObject partInstalledLbl;

    public GameObject colorGui;
    public GameObject tuningGui;
    public GameObject rimsBonusGui;
    public GameObject colorRimsGui;

    public Text moneyTxt;

    private string prefacePrice = "price : ";
    private Color tmpColor = Color.white;
    
    void Awake()
    {
        // The colour the money text returns to after a flash is its own colour, not white.
        tmpColor = moneyTxt.color;
    }

    /// <summary>
    /// A locked car shows price, buy button and lock icon and hides select and colour controls;
    /// selectLbl starts hidden either way.
    /// </summary>
    public void CarLocked(bool locked)
    {
        selectBtn.SetActive(!locked);
        selectLbl.SetActive(false);
        priceLbl.SetActive(locked);
        buyBtn.SetActive(locked);
        lockIcon.SetActive(locked);

        colorGui.SetActive(!locked);
        
        // The coloured rims panel follows whether the rims bonus panel is active in the hierarchy.
        colorRimsGui.SetActive(rimsBonusGui.activeInHierarchy);
    }

    public void SetPrice(int price)
    {
        priceLbl.GetComponent<Text>().text = prefacePrice + price;
    }

    public void CarSelected(bool selected)
    {
        selectBtn.SetActive(!selected);
        selectLbl.SetActive(selected);
    }

    public void ShowDialogNoVideo()
    {
        dialogNoVideo.SetActive(true);
    }

    public void ShowDialogFreeCoins()
    {
        dialogFreeCoins.SetActive(true);
    }

    public void ShowMoney(string message)
    {
        moneyTxt.text = message;
    }

    public void ShowMoney(string message, Color clr)
    {
        moneyTxt.text = message;
        // Resetting to the stored colour before restarting means a flash started during another
        // one does not save the flash colour as the normal colour.
        StopCoroutine("ChangeColor");
        moneyTxt.color = tmpColor;
        StartCoroutine("ChangeColor", clr);
    }

    IEnumerator ChangeColor(Color clr)
    {
        tmpColor = moneyTxt.color;
        moneyTxt.color = clr;
        // Waits one second of scaled game time.
        yield return new WaitForSeconds(1);
        moneyTxt.color = tmpColor;
    }

    public void DisabledAll()
    {
        selectBtn.SetActive(false);
        selectLbl.SetActive(false);
        priceLbl.SetActive(false);
        buyBtn.SetActive(false);
        lockIcon.SetActive(false);
    }
    
    public void ShowPartPrice(string price)
    {
        partPriceLbl.SetActive(true);
        partPriceLbl.GetComponent<Text>().text = prefacePrice + price;
        partBuyBtn.SetActive(true);
    }

    public void ShowInstalled()
    {
        partPriceLbl.SetActive(false);
        partBuyBtn.SetActive(false);
    }

    public void ShowTuningButtons(bool show)
    {
        // colorRimsGui is set again after tuningGui changes, so it reflects whether rimsBonusGui
        // is active under the new tuning state.
        colorRimsGui.SetActive(false);
        tuningGui.SetActive(show);
        
        colorRimsGui.SetActive(rimsBonusGui.activeInHierarchy);
    }
}
