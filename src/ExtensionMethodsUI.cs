/*
 * Extension helpers for UI transitions: DOTween uniform X/Y scaling, an Animator open/close that
 * also gates a CanvasGroup, a SetActive wrapper that logs UnityException, and a Debug.Log
 * shortcut.
 */
using DG.Tweening;
using UnityEngine;

public static class ExtensionMethodsUI
{
    public delegate void CallBack();

    private static TweenCallback bv;

    public static void ScaleObject(this Transform trans, float endValue, float duration = 0.1f, ExtensionMethodsUI.CallBack callBack = null)
    {
        trans.DOScaleX(endValue, duration);
        // Only the Y tween's completion fires the callback; a null argument selects this overload
        // rather than the bool one.
        trans.DOScaleY(endValue, duration).OnComplete(delegate
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    public static void ScaleObject(this Transform trans, float endValue, float duration = 0.1f, bool ignoreTimeScale = false)
    {
        // SetUpdate(true) runs both tweens on unscaled time, so they still play while
        // Time.timeScale is 0.
        trans.DOScaleX(endValue, duration).SetUpdate(ignoreTimeScale);
        trans.DOScaleY(endValue, duration).SetUpdate(ignoreTimeScale);
    }

    public static void SetAnimation(this Animator animator, bool value, string name = "IsOpen", ExtensionMethodsUI.CallBack callBack = null)
    {
        animator.SetBool(name, value);
        CanvasGroup component = animator.GetComponent<CanvasGroup>();
        if (component != null)
        {
            component.blocksRaycasts = value;
            component.interactable = value;
        }
        // The callback runs right after the bool is set, not when the animation finishes.
        if (callBack != null)
        {
            callBack();
        }
    }

    public static void EnableGameObject(this GameObject obj, bool value)
    {
        try
        {
            obj.SetActive(value);
        }
        catch (UnityException ex)
        {
            ex.DebugLog<UnityException>();
        }
    }

    public static void DebugLog<T>(this T t)
    {
        Debug.Log(t);
    }
}
