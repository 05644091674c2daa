using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Fades the Image on this object from the given colour to clear (fadeIn) or to opaque.
/// </summary>
public class LevelLoadFade : MonoBehaviour {
    public void FadeAndLoadLevel(Color color, float fadeLength, bool fadeIn) {
        StartCoroutine(Fade(color, fadeLength, fadeIn ? 0f : 1f));
    }

    IEnumerator Fade(Color color, float fadeLength, float alpha) {
        Image image = GetComponent<Image>();
        float from = color.a;
        for(float time = 0f; time < fadeLength; ) {
            time += Time.deltaTime;
            color.a = Mathf.Lerp(from, alpha, time / fadeLength);
            image.color = color;
            yield return null;
        }
    }
}
