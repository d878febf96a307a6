/*
 * Plain data holder for one daily gift entry: whether it is a car, whether it is rewarded, its
 * icon sprite and a coin amount; GameData keeps a list of these.
 */
using UnityEngine;

public class DailyGiftInformation
{
	private bool isCar;

	private bool isReward;

	private Sprite icon;

	private int numberCoin;

	public bool IsCar
	{
		get
		{
			return this.isCar;
		}
		set
		{
			this.isCar = value;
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
		}
	}

	public Sprite Icon
	{
		get
		{
			return this.icon;
		}
		set
		{
			this.icon = value;
		}
	}

	public int NumberCoin
	{
		get
		{
			return this.numberCoin;
		}
		set
		{
			this.numberCoin = value;
		}
	}
}
