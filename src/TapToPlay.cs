/*
 * Pulses the first child's Text between a quarter and full opacity. Each fade lasts one second
 * and, when it finishes, starts the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TapToPlay : MonoBehaviour
{
    Text text;
    int fadeCount = 1;

    void Start()
    {
        text = transform.GetChild(0).GetComponent<Text>();

        StartCoroutine(fade(0.25f));
    }

    void Update()
    {

    }

    public IEnumerator fade(float alphaValue)
    {
        // The start color is captured once, so each fade runs from the alpha the previous fade
        // left and keeps RGB unchanged.
        Color currentColor = text.color;
        Color newColor = new Color(currentColor.r, currentColor.g, currentColor.b, alphaValue);

        float elapsedTime = 0f;
        float interval = 1;

        while (elapsedTime < interval)
        {
            elapsedTime += Time.deltaTime;
            text.color = Color.Lerp(currentColor, newColor, elapsedTime / interval);

            yield return null;
        }

        fadeCount = fadeCount + 1;

        // fadeCount alternates parity, so targets go 0.25, 1, 0.25.
        if (fadeCount % 2 == 0)
        {
            StartCoroutine(fade(1));
        }
        else
        {
            StartCoroutine(fade(0.25f));
        }
    }
}
