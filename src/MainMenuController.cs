/*
 * Handles the main menu. It shows the rate and other-games buttons only for the Google market and
 * opens the menu panel on wake. Play goes either to a nickname login panel or straight to loading
 * the garage scene. Other buttons open store or social links or the exit dialog, or sign out and
 * quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour 
{
    public string garageLevel;
    public string googlePlayLink;
    public string vkLink;
    public string fbLink;
    
    public GameObject menuPanel;
    public GameObject loadingPanel;
    public GameObject loginPanel;
    public GameObject exitPanel;

    public GameObject btnRate;
    public GameObject btnTryOurGames;

    public InputField edtNickname;

    private void Awake()
    {
		// With no AdsManager, the two buttons keep whatever state the scene gives them.
		if (AdsManager.Instance) {
			if (AdsManager.Instance.market == AdsManager.Market.Google) {
				btnRate.SetActive (true);
				btnTryOurGames.SetActive (true);
			} else {
				btnRate.SetActive (false);
				btnTryOurGames.SetActive (false);
			}
		}

        OnBtnExitToMenu();
    }
    #region Buttons
    public void OnBtnPlay()
    {
        menuPanel.SetActive(false);

        // Play goes to the garage only when a SocialInstance exists and has a nickname; otherwise
        // the login panel asks for one.
        if (SocialInstance.Instance)
        {
            if (string.IsNullOrEmpty(SocialInstance.Instance.Nickname))
            {
                loginPanel.SetActive(true);
            }
            else
            {
                loginPanel.SetActive(false);
                loadingPanel.SetActive(true);
                Application.LoadLevel(garageLevel);
            }
        }
        else
        {
            loginPanel.SetActive(true);
        }
    }

    public void OnBtnMore()
    {
        Application.OpenURL(googlePlayLink);
    }

    public void OnBtnRate()
    {
        // Builds the store page address from the app's identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void OnBtnGarage()
    {
        loadingPanel.SetActive(true);
        Application.LoadLevel(garageLevel);
    }
    
    public void OnBtnExit()
    {
        exitPanel.SetActive(true);
    }

    public void OnBtnExitToMenu()
    {
        menuPanel.SetActive(true);
        loginPanel.SetActive(false);
    }

    public void OnBtnExitOk()
    {
        if (SocialInstance.Instance)
        {
            SocialInstance.Instance.SignOut();
        }
        Application.Quit();
    }

    public void OnBtnExitTryOurGames()
    {
        OnBtnMore();
    }

    public void OnBtnVk()
    {
        // Only a non-empty link is opened; an empty one just logs a message.
        if (vkLink != string.Empty && !vkLink.Equals(string.Empty))
        {
            Application.OpenURL(vkLink);
        }
        else
        {
            Debug.Log("Social Group Link not defined");
        }
    }

    public void OnBtnFb()
    {
        if (fbLink != string.Empty && !fbLink.Equals(string.Empty))
        {
            Application.OpenURL(fbLink);
        }
        else
        {
            Debug.Log("Social Group Link not defined");
        }
    }
    #endregion

    public void EnteredNickname()
    {
        // An empty nickname is not saved, but the garage still loads.
        if (!edtNickname.text.Equals(string.Empty))
        {
            PlayerPrefs.SetString("PlayerName", edtNickname.text);
        }

        loadingPanel.SetActive(true);
        Application.LoadLevel(garageLevel);
    }
}
