/// <summary>
/// Lazily created singleton holding one EventBus. register, unregister and publish forward to it,
/// so every component registered through GameManager.instance shares one set of subscriptions.
/// </summary>
public class GameManager
{
    private static GameManager _instance;
    private readonly EventBus eventBus;

    private GameManager()
    {
        this.eventBus = new EventBus();
    }

    public static GameManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameManager();
            return _instance;
        }
    }

    #region delegate EventBus pattern

    public void register(object target)
    {
        eventBus.register(target);
    }

    public void unregister(object target)
    {
        eventBus.unregister(target);
    }

    public void publish(object message)
    {
        eventBus.publish(message);
    }
    
    #endregion delegate EventBus pattern

}
