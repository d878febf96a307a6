using UnityEngine;
using System;

/// <summary>
/// It's good practice to create a particular "Sender set of Events" as a nested component
/// type for each sending component (not just for EventBus using components).
/// </summary>
public class ExampleEventBus : MonoBehaviour

{
    /// <summary>
    /// This bus is separate from GameManager's, so these buttons reach only this component.
    /// </summary>
    private EventBus eventBus = new EventBus();

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 70, 50, 30), "Register"))
        {
            long before = NowMilliseconds;
            // Registering twice is a no-op. Unregister followed by Register restores the handler.
            eventBus.register(this);
            Debug.Log("registered in " + (NowMilliseconds - before));

        }
        if (GUI.Button(new Rect(10, 110, 50, 30), "Unregister"))
        {
            long before = NowMilliseconds;
            eventBus.unregister(this);
            Debug.Log("unregistered in " + (NowMilliseconds - before));
        }
        if (GUI.Button(new Rect(10, 150, 50, 30), "Publish"))
        {
            long before = NowMilliseconds;
            DemoEvent demoEvent = new DemoEvent();
            demoEvent.message = "Hello!";
            // Delivered to onHandledDemoEvent because its parameter type is exactly DemoEvent.
            eventBus.publish(demoEvent);
            Debug.Log("publish in " + (NowMilliseconds - before));
        }
    }
    /// <summary>
    /// We need to annotate our event handling methods with the Subscribe attribute and
    /// in turn pass any other class instances to EventBus.register(). These class would probably
    /// not inherit from a common subclass. EventBus will call any Subscribe'd methods
    /// depending on any matching event type subscriptions (derived from the method parameter
    /// type of the Subscribe'd methods) for any instances passed to register(). 
    /// </summary>

    [Subscribe]
    public void onHandledDemoEvent(DemoEvent myEvent)
    {
        Debug.Log("I got it! " + myEvent.message);
    }

    /// <summary>
    /// The UnityEngine.Time class only provides sub-frame timings. To make our performance
    /// tests we use System.DateTime.Now.Ticks converted to milliseconds.
    /// </summary>
    public static long NowMilliseconds
    {
        // Ticks are 100 ns, so dividing by TicksPerMillisecond gives whole milliseconds.
        get { return (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond); }
    }


    public class DemoEvent
    {
        public string message;
    }
}
