/*
 * Opens the play header through its IsOpen animator flag whenever this object is enabled.
 */
using UnityEngine;

public class ManagerPlayAnimation : MonoBehaviour
{
	private void OnEnable()
	{
		PopupManagement.Instance.HeaderPlay.SetAnimation(true, "IsOpen", null);
	}
}
