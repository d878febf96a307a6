/*
 * Hides its own object after two end-of-frame waits, so it stays visible for two rendered frames.
 */
using System.Collections;
using UnityEngine;

public class HideLoading : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(HideLoadingPop());
    }
    IEnumerator HideLoadingPop()
    {
        for (int i = 0; i < 2; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }

}
