/*
 * Turns off this object's colour and bloom post effects, but only when a saved setting asks for it
 * and the frame rate falls below 20 after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AmplifyBloom;

public class DisablePostEffects : MonoBehaviour
{
    bool isEnable = true;

    void Start ()
    {
        if (ObjectSaver.Instance.NeedDisableEffects)
        {
            StartCoroutine(coroDisable());
        }
    }

    IEnumerator coroDisable()
    {
        yield return new WaitForSeconds(0.8f);

        while (true)
        {
            yield return new WaitForEndOfFrame();
            // Checks once per frame, and the break below ends the coroutine, so the effects are
            // switched off at most once and never re-enabled here.
            if (DemoFPSCounter.Instance.fps < 20 && isEnable)
            {
                isEnable = false;
                GetComponent<AmplifyColorEffect>().enabled = false;
                GetComponent<AmplifyBloomEffect>().enabled = false;
                break;
            }
        }
    }

    void Update ()
    {
    }
}
