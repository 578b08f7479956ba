using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
	
		// Also destroys an object that starts with no children.
		if(transform.childCount == 0)
			Destroy(gameObject);
	}
}
