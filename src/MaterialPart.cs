using UnityEngine;

/// <summary>
/// Swaps a model's material when selected.
/// </summary>
public class MaterialPart : MonoBehaviour { // Меняет фурнитуру на дисках, например, с рыжего металла на хромированный
    public Material material;
    public Transform materialModel;
    public ColorSetting colorSetting; // Задать окраску в текущий цвет машины

    void OnBtnPart(bool selected) {
        if(selected) {
            materialModel.GetComponent<Renderer>().material = material;
        }
        // The cubemap is reapplied even when the part is deselected.
        if(colorSetting && colorSetting.cubemap) {
            materialModel.GetComponent<Renderer>().material.SetTexture("_Cube", colorSetting.cubemap);
        }
    }
}
