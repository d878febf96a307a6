/*
 * Flies the attached object to the scene object named PositionCoin over one second after a 0.3 s
 * delay, then destroys it.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class SpriteCoinEffect : MonoBehaviour
{
	private Transform pos;

	private void Start()
	{
		this.pos = GameObject.Find("PositionCoin").transform;
		base.transform.DOMove(this.pos.position, 1f, false).SetDelay(0.3f).SetEase(Ease.Linear).OnComplete(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
