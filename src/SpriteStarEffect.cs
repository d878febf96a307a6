/*
 * Punches the object's scale with a random x/y strength from 0.1 to 1.9 over two seconds after a
 * 0.2 s delay, then destroys it.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class SpriteStarEffect : MonoBehaviour
{
	private void Start()
	{
		int strength = UnityEngine.Random.Range(1, 20);
		base.transform.DOPunchScale(new Vector3(strength / 10f, strength / 10f, 1f), 2f, 10, 1f).SetDelay(0.2f).OnComplete(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
