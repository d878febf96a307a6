/*
 * Checks GameManager's message bus with a handler marked Subscribe: registering the same listener
 * twice still gives a single delivery, a message of another type and a subclass of GameOverMsg are
 * not delivered, and unregister stops delivery.
 */
using System.Collections.Generic;
using Xunit;

public class EventBusTests
{
    public class LateGameOverMsg : GameOverMsg
    {
    }

    public class Listener
    {
        public readonly List<object> Got = new List<object>();

        [Subscribe]
        public void OnGameOver(GameOverMsg msg)
        {
            Got.Add(msg);
        }
    }

    [Fact]
    public void GameManagerDeliversToRegisteredHandlerOfThatTypeUntilUnregister()
    {
        TestWorld.Launch();
        Listener listener = new Listener();
        GameManager.instance.register(listener);
        GameManager.instance.register(listener);
        GameManager.instance.publish(new GameOverMsg());
        GameManager.instance.publish(new HitDamagedMsg());
        GameManager.instance.publish(new LateGameOverMsg());
        Assert.Single(listener.Got);
        GameManager.instance.unregister(listener);
        GameManager.instance.publish(new GameOverMsg());
        Assert.Single(listener.Got);
    }
}
