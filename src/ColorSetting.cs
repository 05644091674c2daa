/*
 * Tints every listed car part with one shared material and colour, and lets the player pick the
 * colour from a palette of buttons. Start paints the car and fills the buttons. SetColor changes
 * carColor and repaints. Other components read carMaterial, carColor and cubemap from here to tint
 * the parts they install.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColorSetting : MonoBehaviour { // Покраска запчастей
    public Material carMaterial;
    public Color carColor;
    public Cubemap cubemap;
    public Transform[] colorableParts;
    public Color[] carColors;
    public Transform[] colorBtns;
    [Range(0f, 1f)]
    public float btnOpacity;
    List<Material> paintedMaterials = new List<Material>(); // копии материала, созданные прошлой покраской

    void Start() {
        PaintCar();
        SetColorButtons();
    }

    void PaintCar() { // Покраска всех цветных деталей в текущий цвет машиной
        // Reading Renderer.material after assigning it gives each renderer its own instance. The
        // copies from the previous paint are destroyed first so they don't pile up on every colour
        // change.
        foreach(Material painted in paintedMaterials) { // прошлые копии больше не нужны
            Destroy(painted);
        }
        paintedMaterials.Clear();
        foreach(Transform part in colorableParts) {
            if(part.GetComponent<Renderer>()) {
                part.GetComponent<Renderer>().material = carMaterial;
                part.GetComponent<Renderer>().material.SetColor("_Color", carColor);
                paintedMaterials.Add(part.GetComponent<Renderer>().material);
                if(cubemap) {
                    part.GetComponent<Renderer>().material.SetTexture("_Cube", cubemap);
                }
            }
        }
    }

    void SetColorButtons() { // Задаем для кнопок цвет палитры
        for(int i = 0; i < colorBtns.Length; i++) {
            if(colorBtns[i] != null) {
                // Buttons past the end of the palette are hidden: with 3 colours and 5 buttons,
                // buttons 0–2 show and 3–4 hide. Alpha comes from btnOpacity, not from the
                // palette.
                if(i < carColors.Length) {
                    colorBtns[i].gameObject.SetActive(true);
                    colorBtns[i].GetComponent<Image>().color = new Color(carColors[i].r, carColors[i].g, carColors[i].b, btnOpacity);
                } else {
                    colorBtns[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetColor(int num) {
        carColor = carColors[num];
        PaintCar();
    }
}
