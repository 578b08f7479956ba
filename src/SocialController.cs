using UnityEngine;

/// <summary>
/// Social sign-in helper; ArratWindow only holds a reference to it.
/// </summary>
public class SocialController : MonoBehaviour {

}
