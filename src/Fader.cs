/*
 * Fades a black full-screen image's alpha between clear and opaque over a given time, one frame at
 * a time; Awake stores the component in a static field for other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a full-screen image to black and back over game time.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;

    public Image fadeImage;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float time)
    {
        StartCoroutine(Fade(0f, 1f, time));
    }

    public void FadeOut(float time)
    {
        StartCoroutine(Fade(1f, 0f, time));
    }

    IEnumerator Fade(float from, float to, float time)
    {
        // A time of 0 skips the loop and sets the end alpha at once.
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            fadeImage.color = new Color(0f, 0f, 0f, Mathf.Lerp(from, to, t / time));
            yield return null;
        }
        fadeImage.color = new Color(0f, 0f, 0f, to);
    }
}
