/*
 * Moves the Image's world position by (-45, 45) from its start over 20 seconds and back, forever.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GuiDoMove : MonoBehaviour
{
	private void Start()
	{
		Image image = GetComponent<Image> ();
        RectTransform imageTransform = image.rectTransform; 
        imageTransform.
            DOMove(new Vector3(-45, 45, 0), 20, false).
            SetRelative().
            SetLoops(-1, LoopType.Yoyo);
	}
}
