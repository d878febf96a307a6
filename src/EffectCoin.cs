/*
 * Pooled coin effect that recycles itself LifeTimeEffectCoin seconds after each time it is
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class EffectCoin : EffectBase
{

    void OnEnable()
    {
        StartCoroutine(TimeLifeEffect(duration: ConstantValue.LifeTimeEffectCoin));
    }
    IEnumerator TimeLifeEffect(int duration)
    {
        yield return new WaitForSeconds(duration);
        this.gameObject.Recycle();
    }





}
