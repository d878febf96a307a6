/*
 * Message carrying one world position, fixed at construction and read back through Pos.
 */
using UnityEngine;

public class ExplorerMsg 
{
	private Vector3 pos;
	public ExplorerMsg(Vector3 pos)
    {
		this.pos = pos;
	}

	public Vector3 Pos {
		get {
			return pos;
		}
	}
}
