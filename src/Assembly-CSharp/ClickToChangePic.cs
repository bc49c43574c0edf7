/*
 * Picture tile of a PictureKeyDoor: Sets binds its door, id and an optional sprite (null keeps the
 * current image); a click on the object named SwitchButton makes the door try to open, any other
 * tile reports itself to the door.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToChangePic : MonoBehaviour, IPointerClickHandler
{
	public int pictureID;

	private PictureKeyDoor door;

	public void Sets(PictureKeyDoor door, Sprite sprite, int id)
	{
		this.door = door;
		pictureID = id;
		if (sprite != null)
		{
			ChangeSprite(sprite);
		}
	}

	public void ChangeSprite(Sprite sprite)
	{
		GetComponent<Image>().sprite = sprite;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (base.name == "SwitchButton")
		{
			door.TryToOpen();
		}
		else
		{
			door.ClickThePicture(this);
		}
	}
}
