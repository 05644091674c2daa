/*
 * Switches real-time shadows between hard-only and off from a UI toggle. The saved "Shadows" flag
 * (default 0, off) is applied and shown on the toggle in Awake. Changes apply at once but are
 * stored only when OnBtnOk is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleCarDamage : MonoBehaviour {  // Установлена графика или нет
    public GameObject toggleCarDamage;
    private int shadowsInt;
    private bool shadows = true;

    void Awake() {
        LoadSetting();
    }

    public void OnCarDamageToggle(bool _shadows) {
        shadows = _shadows;
        if(shadows) {
            QualitySettings.shadows = ShadowQuality.HardOnly;
        } else {
            QualitySettings.shadows = ShadowQuality.Disable;
        }
    }

    public void OnBtnOk() {
        SaveSetting();
    }

    void LoadSetting() {
        shadowsInt = PlayerPrefs.GetInt("Shadows", 0);
        shadows = (shadowsInt == 1) ? true : false;
        toggleCarDamage.GetComponent<Toggle>().isOn = shadows;
        if(shadows) {
            QualitySettings.shadows = ShadowQuality.HardOnly;
        } else {
            QualitySettings.shadows = ShadowQuality.Disable;
        }
    }

    void SaveSetting() {
        shadowsInt = (shadows) ? 1 : 0;
        PlayerPrefs.SetInt("Shadows", shadowsInt);
    }
}
