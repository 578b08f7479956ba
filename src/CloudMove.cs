/*
 * Drifts a cloud by speed each frame and recycles it. Start and every respawn pick X between
 * StartPosX and 85% of it and Y between StartPosY and 115% of it, keeping z.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {

	public float StartPosX;
	public float endPosX;
	public float StartPosY;
	public float endPosY;
	public Vector3 speed;

	// Use this for initialization
	void Start () {
		float PosX=Random.Range(StartPosX,StartPosX*0.85f);
		float PosY=Random.Range(StartPosY,StartPosY*1.15f);

		this.gameObject.transform.position=new Vector3(PosX,PosY,this.gameObject.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves until x reaches endPosX, then jumps back to a new random start.
		if(endPosX>this.gameObject.transform.position.x){
			this.gameObject.transform.Translate(speed);
		}else{
			float PosX=Random.Range(StartPosX,StartPosX*0.85f);
			float PosY=Random.Range(StartPosY,StartPosY*1.15f);
			this.gameObject.transform.position=new Vector3(PosX,PosY,this.gameObject.transform.position.z);
		}
	}
}
