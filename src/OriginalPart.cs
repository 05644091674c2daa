/*
 * Shows the stock parts while this option is selected and hides them when it is deselected.
 */
using UnityEngine;

public class OriginalPart : MonoBehaviour { // Стоковая запчасть - скрываются кастомные
    public Transform[] originalPart;

    void OnBtnPart(bool selected) {
        foreach(Transform part in originalPart) {
            part.gameObject.SetActive(selected);
        }
    }
}
