/*
 * Pooled shield effect that recycles itself after LifeTimeEffectShield seconds and blinks its mesh
 * just before that.
 */
using UnityEngine;
using System.Collections;

public class EffectShield : EffectBase
{
    public MeshRenderer meshShield;
    void OnEnable()
    {
        StartCoroutine(TimeLifeEffect(duration: ConstantValue.LifeTimeEffectShield));
        StartCoroutine(Twinkling(duration: ConstantValue.LifeTimeEffectShield));
    }

    IEnumerator TimeLifeEffect(int duration)
    {
        yield return new WaitForSeconds(duration);
        this.gameObject.Recycle();
    }

    IEnumerator Twinkling(int duration)
    {
        yield return new WaitForSeconds(duration - 3);
        // Ten toggles 0.2 s apart blink for two seconds and end one second before recycling. The
        // even count leaves the mesh as it started.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.2f);
            meshShield.enabled = !meshShield.enabled;

        }
    }
}
