/*
 * Pooled speed effect that recycles itself five seconds after each enable.
 */
using UnityEngine;
using System.Collections;

public class EffecSpeed : EffectBase
{

	void OnEnable()
	{

        StartCoroutine(TimeLifeEffect(duration: 5));
    }

    IEnumerator TimeLifeEffect(int duration)
    {
        yield return new WaitForSeconds(duration);
        this.gameObject.Recycle();
    }
}
