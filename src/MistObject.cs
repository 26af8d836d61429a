/*
 * Places a pooled mist cloud, fades it in, holds it for fTime seconds, then fades it out and
 * returns it to the ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MistObject : MonoBehaviour
{
    public void Init(Vector3 Position, float fTime)
    {
        transform.position = Position;

        LeanTween.alpha(this.gameObject, 1.0f, 0.5f);

        // The wait runs alongside the fade-in, so fTime = 2 pools it about 2.5 s after Init.
        StartCoroutine(WaitDestroy(fTime));
    }
    IEnumerator WaitDestroy(float fTime)
    {
        yield return new WaitForSeconds(fTime);
        LeanTween.alpha(this.gameObject, 0.0f, 0.5f).setOnComplete(Destroy);
    }

    void Destroy()
    {
        MonoSingleton<ObjectPool>.Instance.Release<MistObject>(this.gameObject);
    }

    void Update()
    {
        
    }
}
