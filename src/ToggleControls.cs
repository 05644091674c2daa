/*
 * Chooses the steering input, saved as "ControlType": 0 ticks toggleGSensor, 1 toggleArrows and 2
 * toggleWheel. Awake only ticks the matching toggle from the saved value (default 1; out-of-range
 * values are clamped, so 5 becomes 2). OnSelectControls saves the choice and sets the two
 * RCC_Settings steering flags, with both false for 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleControls : MonoBehaviour {
    public GameObject toggleGSensor;
    public GameObject toggleArrows;
    public GameObject toggleWheel;

    private int controlType;
    private bool isInit;

    void Awake() {
        controlType = PlayerPrefs.GetInt("ControlType", 1); // по умолчанию 1
        controlType = Mathf.Clamp(controlType, 0, 2);
        switch(controlType) {
        case 0:
            toggleGSensor.GetComponent<Toggle>().isOn = true;
            break;
        case 1:
            toggleArrows.GetComponent<Toggle>().isOn = true;
            break;
        case 2:
            toggleWheel.GetComponent<Toggle>().isOn = true;
            break;
        default:
            break;
        }
    }

    public void OnSelectControls(int type) {
        controlType = type;
        // Clamping happens before saving, so -1 is stored and applied as 0.
        controlType = Mathf.Clamp(controlType, 0, 2);
        PlayerPrefs.SetInt("ControlType", controlType);

        switch(controlType) {
        case 0:
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            break;
        case 1:
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            break;
        case 2:
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            break;
        default:
            break;
        }
    }

    public void OnBtnOkSelectedControls() { // старая версия, от нее отказался
    }
}
