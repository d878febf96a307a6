/*
 * Reward button wrapper whose IsReward setter restyles the button at once: interactable at full
 * opacity when true, disabled and faded to 0.7 alpha when false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRewardManager : MonoBehaviour
{
	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private Text reward;

	[SerializeField]
	private Button btnReward;

	[SerializeField]
	private Image icon;

	private bool isReward;

	public Image Icon
	{
		get
		{
			return this.icon;
		}
		set
		{
			// Assigning Icon does not restyle the button; only IsReward does.
			this.icon = value;
		}
	}

	public bool IsReward
	{
		get
		{
			return this.isReward;
		}
		set
		{
			this.isReward = value;
			this.UpdateButton();
		}
	}

	private void UpdateButton()
	{
		if (this.isReward)
		{
			this.btnReward.interactable = true;
			this.canvasGroup.alpha = 1f;
		}
		else
		{
			this.btnReward.interactable = false;
			this.canvasGroup.alpha = 0.7f;
		}
	}
}
