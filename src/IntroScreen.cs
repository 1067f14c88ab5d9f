/*
 * Runs an intro screen. The logo and text fade in together, then a countdown waits until the time
 * runs out or any key or touch arrives, and then both fade out. Each stage advances only through
 * the text fade's callback. The logo fades are started with no callback and at the same speed, so
 * they finish alongside the text. After the fade-out, the screen stores a level name, resets the
 * time scale and creates a loader prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroScreen : MonoBehaviour
{
    public Text text;
    public Image logo;
    /// <summary>
    /// Seconds the fully faded-in screen stays up before fading out; input cuts this short.
    /// </summary>
    public float countdownBeforeFadeout = 10;

    IEnumerator FadeElement(Image button, float startAlpha, float endAlpha, float delay, float speed, Action response)
    {
        bool responseLimiter = false;
        button.color = new Color(button.color.r, button.color.g, button.color.b, startAlpha);
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // Mathf.MoveTowards clamps to endAlpha, so the exact comparison is eventually met. At
        // speed 0.5, a 0-to-1 fade takes about 2 seconds after the delay.
        while (button.color.a != endAlpha)
        {
            float newAlpha = Mathf.MoveTowards(button.color.a, endAlpha, Time.deltaTime * speed);
            button.color = new Color(button.color.r, button.color.g, button.color.b, newAlpha);
            yield return 0;
        }
        if (!responseLimiter && response != null)
        {
            responseLimiter = true;
            response();
        }
    }

    IEnumerator FadeElementText(Text t, float startAlpha, float endAlpha, float delay, float speed, Action response)
    {
        bool responseLimiter = false;
        // With a null Text, the coroutine ends at once and never calls response, so the next stage
        // never starts.
        if (t != null)
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, startAlpha);
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            while (t.color.a != endAlpha)
            {
                float newAlpha = Mathf.MoveTowards(t.color.a, endAlpha, Time.deltaTime * speed);
                t.color = new Color(t.color.r, t.color.g, t.color.b, newAlpha);
                yield return 0;
            }
            if (!responseLimiter && response != null)
            {
                response();
            }
        }
    }

    private void Start()
    {
        StartCoroutine(FadeElement(logo, 0, 1, 0.5f, 0.5f, null));
        StartCoroutine(FadeElementText(text, 0, 1, 0.5f, 0.5f, delegate
        {
            FadeInComplete();
        }));
    }

    private void FadeInComplete()
    {
        Debug.Log("Faded in!");
        StartCoroutine(Countdown());
    }

    private IEnumerator Countdown()
    {
        float timer = countdownBeforeFadeout;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // A held key or a touch zeroes the timer, so the loop exits after this frame's yield.
            if (Input.anyKey || Input.touchCount > 0)
            {
                timer = 0;
            }

            yield return 0;
        }
        StartCoroutine(FadeElement(logo, 1, 0, 0, 0.5f, null));
        
        StartCoroutine(FadeElementText(text, 1, 0, 0, 0.5f, delegate
        {
            FadeOutComplete();
        }));
    }

    private void FadeOutComplete()
    {
        Debug.Log("Faded out!");
        PlayerPrefs.SetString("LEVEL_TO_LOAD", "Main Menu");
        PlayerPrefs.Save();
        Time.timeScale = 1.0f;

        // Resources.Load returns null when no asset exists at this path; in that case nothing is
        // created.
        GameObject loadLevelPrefab = Resources.Load("Load/LoadLevel") as GameObject;
        if (loadLevelPrefab != null)
        {
            Instantiate(loadLevelPrefab);
        }
    }
}
