/*
 * A picture-combination lock. Each object in changeTars gets a ClickToChangePic that cycles
 * through pictures, and the digits of their current indices are joined and compared with
 * CorrectKey. Without btnSwitch every click checks the key; with it, clicks only cycle pictures. A
 * match needs the required steps, adds a step, shows or hides the configured objects and stops
 * further cycling.
 */
using System.Collections.Generic;
using UnityEngine;

public class PictureKeyDoor : MonoBehaviour
{
	public GameObject btnSwitch;

	public List<GameObject> changeTars;

	public List<int> picStartNums;

	public List<Sprite> pictures;

	public string CorrectKey;

	private string _nowKey;

	public List<string> Steps_Need;

	public string Steps_Add;

	public List<GameObject> OpenTars;

	public List<GameObject> CloseTars;

	public string SceneName;

	public List<string> PathsOpenTars;

	public List<string> PathsCloseTars;

	private bool isFinished;

	public bool IsDestory = true;

	private void Start()
	{
		for (int i = 0; i < changeTars.Count; i++)
		{
			// picStartNums[i] sets each target's starting index, so it needs at least as many
			// entries as changeTars.
			changeTars[i].AddComponent<ClickToChangePic>().Sets(this, pictures[picStartNums[i]], picStartNums[i]);
		}
		if (btnSwitch != null)
		{
			btnSwitch.name = "SwitchButton";
			btnSwitch.AddComponent<ClickToChangePic>().Sets(this, null, 0);
		}
	}

	public void ClickThePicture(ClickToChangePic child)
	{
		if (!isFinished)
		{
			// The index wraps: with 4 pictures it goes 3 → 0.
			child.pictureID++;
			if (child.pictureID >= pictures.Count)
			{
				child.pictureID = 0;
			}
			child.ChangeSprite(pictures[child.pictureID]);
			SoundsManager.PlaySound_Key();
			if (btnSwitch == null)
			{
				TryToOpen();
			}
		}
	}

	public void TryToOpen()
	{
		if (Steps_Need.Count > 0 && !Steps.CheckStep(Steps_Need))
		{
			return;
		}
		_nowKey = string.Empty;
		foreach (GameObject current in changeTars)
		{
			// Three targets at indices 2, 0 and 1 give the key "201".
			_nowKey += current.GetComponent<ClickToChangePic>().pictureID.ToString();
		}
		if (_nowKey != CorrectKey)
		{
			return;
		}
		if (!string.IsNullOrEmpty(Steps_Add))
		{
			Steps.AddStep(Steps_Add);
		}
		ShowAndHide.ShowHide(SceneName, PathsCloseTars, PathsOpenTars, OpenTars, CloseTars, IsDestory);
		SoundsManager.PlaySound_OpenDoor();
		isFinished = true;
	}
}
