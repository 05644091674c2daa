/*
 * On selection, sets tuningTexture as the main texture and tuningIlluminTexture as _Illum on the
 * model's material; deselection changes nothing.
 */
using UnityEngine;

public class TexturedPart : MonoBehaviour { // Меняет текстуру детали
    public Texture tuningTexture;
    public Texture tuningIlluminTexture;
    public Transform texturingModel; // На какую часть применить текстуру

	void Start () {
	
	}

    void OnBtnPart(bool selected) {
        if(selected) {
            texturingModel.GetComponent<Renderer>().material.mainTexture = tuningTexture;
            texturingModel.GetComponent<Renderer>().material.SetTexture("_Illum", tuningIlluminTexture);
        }
    }
}
