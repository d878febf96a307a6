/*
 * Play-screen HUD that mirrors GameData's coin and score change events into two text labels and
 * stores the run flag sent in MsgRunCountScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiScreenPlayManager : MonoBehaviour
{
	[SerializeField]
	private Text txtCoin;

	[SerializeField]
	private Text txtScore;

	private float score;

	private bool isRun;

    private void Start()
    {
        GameManager.instance.register(this);
        GameData.Instance.ChangedValueCoin += this.UpdateCoin;
        GameData.Instance.ChangedValueScore += this.UpdateScore;
        // Shows the current coins at once, since the event fires only on later changes.
        this.UpdateCoin(GameData.Instance.Coin);
        this.UpdateScore(0);
        this.isRun = true;
    }

    private void OnDestroy()
    {
        // GameData outlives this component, so the handlers are removed here; otherwise the events
        // would keep calling into a destroyed object.
        GameData.Instance.ChangedValueCoin -= this.UpdateCoin;
        GameData.Instance.ChangedValueScore -= this.UpdateScore;
        GameManager.instance.unregister(this);
    }

    private void UpdateCoin(int value)
    {
        this.txtCoin.text = value.ToString();
    }

    private void UpdateScore(int value)
    {
        this.txtScore.text = value.ToString() + " m";
    }

    [Subscribe]
    public void MsgToCountScore(MsgRunCountScore msg)
    {
        this.isRun = msg.isRun;
        if (!this.isRun)
        {
        }
    }
}
