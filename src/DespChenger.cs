/*
 * Shifts every sprite's depth by addDesp and sets sprite[1] to the item image named from itemID.
 */
using UnityEngine;

public class DespChenger : MonoBehaviour
{
	public UISprite[] sprite;

	public void DespChange(int addDesp)
	{
		for(int i = 0; i < sprite.Length; i++)
		{
			sprite[i].depth = sprite[i].depth + addDesp;
		}
	}

	public void SpriteChenge(int itemID)
	{
		sprite[1].spriteName = "items_" + itemID;
	}
}
