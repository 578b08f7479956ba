/*
 * Hides its own game object rather than destroying it.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

	public void OnDestroySelf()
    {
        gameObject.SetActive(false);
    }
}
