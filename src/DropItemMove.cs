using UnityEngine;

/// <summary>
/// A dropped item's sale values, set by TorejyarBox when it sells the item.
/// </summary>
public class DropItemMove : MonoBehaviour {

	public int sellPrice;
	public int dataIndex;

}
