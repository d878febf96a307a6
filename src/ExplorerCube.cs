/*
 * Holds the cube burst effect and the event bus behind GameManager. Explorer drops two randomly
 * coloured copies of a cube prefab, which ExplorerCube blows apart in Start, and shrinks each copy
 * over three seconds before destroying it. In register, EventBus uses reflection to map each
 * message type to observers, each a target paired with one of its [Subscribe] methods. publish
 * calls the observers for the message's exact runtime type, and unregister drops every observer of
 * a target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
public class ExplorerCube : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        foreach (Transform item in this.transform)
        {
            // Each child needs a Rigidbody; the force is 2000 from this object's centre, within
            // radius 20.
            item.GetComponent<Rigidbody>().AddExplosionForce(2000, this.transform.position, 20);

        }
    }
}

public static class ExplorerExtensionMethod
{
    public static void Explorer(this GameObject cube, int number, Vector3 pos)
    {
        // Makes two copies, one at pos and one a unit above it.
        number = 1;
        for (int i = 0; i < 2; i++)
        {
            GameObject cuber = UnityEngine.Object.Instantiate(cube, pos + new Vector3(0, i, 0), Quaternion.identity) as GameObject;
            foreach (Transform item in cuber.transform)
            {
                // Reading material gives each child its own material instance, so the random
                // colour touches only that child.
                item.GetComponent<MeshRenderer>().material.color = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);

            }
            cuber.transform.ScaleSmallCuberAndDestroy();
        }
    }
    static void ScaleSmallCuberAndDestroy(this Transform cube){
        // DOTween shrinks the copy to 0.05 over 3 seconds, then destroys it.
        cube.DOScale(0.05f,3).OnComplete(delegate{UnityEngine.Object.Destroy(cube.gameObject);});
    }
    
}
    /// <summary>
    ///  Reflect method has Subscribe attribute
    /// </summary>
    public class Subscribe : Attribute
    {
    }
/// <summary>
///  using Observer design Pattern
/// </summary>
public class EventBus
{
    private readonly Dictionary<Type, List<Observer>> observers;
    /// <summary>
    /// Objects already registered; a second register call for the same object adds nothing.
    /// </summary>
    private readonly HashSet<object> targets;
    public EventBus()
    {
        observers = new Dictionary<Type, List<Observer>>();
        targets = new HashSet<object>();
    }
    public void register(object target)
    {
        if (targets.Contains(target))
        {
            return;
        }
        targets.Add(target);
        // GetMethods returns public methods only, so a [Subscribe] handler must be public and take
        // exactly one parameter, whose type becomes the key.
        var methods = target.GetType().GetMethods();
        foreach (var m in methods)
        {
            if (hasSubscribeAttribute(m))
            {
                var parameters = m.GetParameters();
                if (parameters.Length == 1)
                {
                    Observer newObserver = new Observer(target, m);
                    List<Observer> list = getObserversByType(parameters[0].ParameterType);
                    if (observers.ContainsKey(parameters[0].ParameterType))
                    {
                        list = observers[parameters[0].ParameterType];
                    }
                    else
                    {
                        list = new List<Observer>();
                        observers.Add(parameters[0].ParameterType, list);
                    }
                    list.Add(newObserver);
                }
            }
        }
    }

    private List<Observer> getObserversByType(Type myType)
    {
        return observers.ContainsKey(myType) ? observers[myType] : new List<Observer>();
    }

    /// <summary>
    /// Has Subscribe attribute
    /// </summary>
    /// <param name="m"></param>
    /// <returns></returns>
    bool hasSubscribeAttribute(System.Reflection.MemberInfo m)
    {
        return m.GetCustomAttributes(typeof(Subscribe), true).Length > 0;
    }
    /// <summary>
    /// Unregister every observer instance has target
    /// </summary>
    public void unregister(object target)
    {
        targets.Remove(target);
        foreach (var entry in observers)
        {
            // Walks backward so that removing an entry does not skip the one after it.
            for (var i = entry.Value.Count - 1; i >= 0; i--)
            {
                var observer = entry.Value[i];
                if (observer.target == target)
                {
                    entry.Value.Remove(observer);
                }
            }
        }
    }
    /// <summary>
    /// Find observers has type of message and then send 
    /// </summary>
    /// <param name="message"></param>
    public void publish(object message)
    {
        // Looks up the exact runtime type, so a handler for a base class or interface does not
        // receive derived messages.
        var eventObservers = getObserversByType(message.GetType());
        if (eventObservers != null)
        {
            foreach (Observer observer in eventObservers)
            {
                observer.send(message);
            }
        }
    }
    /// <summary>
    /// Observer have method invoke
    /// </summary>
    private class Observer
    {
        public readonly object target;
        public readonly System.Reflection.MethodInfo method;

        public Observer(object target, System.Reflection.MethodInfo method)
        {
            this.target = target;
            this.method = method;
        }
        public void send(object mesage)
        {
            // The message is passed as the single argument; an exception thrown in a handler
            // arrives wrapped in TargetInvocationException.
            method.Invoke(target, new object[] { mesage });
        }
    }

}
