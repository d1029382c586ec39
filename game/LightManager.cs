/*
 * Fades the scene's ambient light through named coroutines started by StartALightCoroutine. Dawn
 * fades to dawnAmbientColor in 0.5 s and then chains into the sunset, which fades to blue over 1.5
 * s. Sunrise fades from blue back to startAmbientColor over 2 s. sunSetCoroutineFinished is
 * cleared when a fade starts and set only when the sunset ends, so other code can poll it to know
 * the fade to blue is complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightManager : MonoBehaviour
{
    public Color startAmbientColor;

    public Color dawnAmbientColor;

    public bool sunSetCoroutineFinished;
    // Start is called before the first frame update
    void Start()
    {
        
        sunSetCoroutineFinished = false;
    }

    /// <summary>
    /// The name must match one of the coroutine methods; starting by string is what lets the
    /// name-based StopCoroutine calls find the coroutine.
    /// </summary>
    public void StartALightCoroutine(string inRoutineName)
    {
        sunSetCoroutineFinished = false;
        StartCoroutine(inRoutineName);
    }

     IEnumerator LetDawnCome()
    {
        // Stops a running sunrise that was started by name, so the two fades do not both write the
        // ambient light.
        StopCoroutine("LetSunRise");
        float ElapsedTime = 0f;
        float TotalTime = 0.5f;
        while (ElapsedTime < TotalTime)
        {
            ElapsedTime += Time.deltaTime;
            // Lerps from the current colour, so successive frames ease in, and a factor at or
            // above 1 lands exactly on the dawn colour.
            RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, dawnAmbientColor, (ElapsedTime / TotalTime));

            yield return null;
        }

        StartCoroutine("LetSunSet");

        StopCoroutine("LetDawnCome");
    }

    IEnumerator LetSunSet()
    {
        sunSetCoroutineFinished = false;

        float ElapsedTime = 0f;
        float TotalTime = 1.5f;
        
        while (ElapsedTime < TotalTime)
        {
            ElapsedTime += Time.deltaTime;
            RenderSettings.ambientLight = Color.Lerp(dawnAmbientColor, Color.blue, (ElapsedTime / TotalTime));

            yield return null;
        }


        sunSetCoroutineFinished = true;
        StopCoroutine("LetSunSet");
    }

    IEnumerator LetSunRise()
    {
        // Stops a running dawn or sunset, so the two fades do not both write the ambient light.
        StopCoroutine("LetDawnCome");
        StopCoroutine("LetSunSet");

        float ElapsedTime = 0f;
        float TotalTime = 2f;
        while (ElapsedTime < TotalTime)
        {
            ElapsedTime += Time.deltaTime;
            RenderSettings.ambientLight = Color.Lerp(Color.blue, startAmbientColor, (ElapsedTime / TotalTime));

            yield return null;
        }

        StopCoroutine("LetSunRise");
    }

}
