/*
 * Makes the Text fade to alpha fade over time seconds and back, forever.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GuiDoFade : MonoBehaviour
{
	public float fade = 0.25f;
	public float time = 3.0f;
	
	private void Start()
	{
		Text textUI = GetComponent<Text>();

        textUI.DOFade(fade, time).SetLoops(-1, LoopType.Yoyo);
	}
}
