using UnityEngine;

/// <summary>
/// Keeps its object over target each frame, YPos above a point one unit over the target's origin.
/// moveType moves YPos frame by frame: 0 stays (HP bars), 1 hops up for 6 frames then holds
/// (damage, critical, guard), 2 rises (heal, UP, resurrect), 3 sinks (MISS, DOWN, states, death),
/// 8 rises slowly (skill names). viewCount counts the frames shown; the text pool clears it and
/// YPos when an object goes back. An object whose target is gone stays where it is.
/// </summary>
public class UnitHUD : MonoBehaviour {

	public Transform target;
	public int moveType;
	public UISprite[] statsIcon;
	public float YPos;
	public int viewCount;

	void Update () {
		switch(moveType){
		case 1:
			if(viewCount < 6)YPos += 0.04f;
			break;
		case 2:
			YPos += 0.015f;
			break;
		case 3:
			YPos -= 0.015f;
			break;
		case 8:
			YPos += 0.01f;
			break;
		}
		viewCount++;

		if(target != null){
			transform.position = target.position + new Vector3(0f, 1f + YPos, 0f);
		}
	}
}
