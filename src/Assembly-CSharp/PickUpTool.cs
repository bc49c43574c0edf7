/*
 * Picks a scene object up into the inventory, either when it is clicked or automatically after a
 * delay scheduled in Start. PickUpThis checks the required steps and the held tool, then records
 * the object as deleted. It moves the object under the panel and registers the inventory entry
 * through Tools.InitTools right away. Meanwhile tweens carry the object to screen centre and then
 * into the bag. When the last fade finishes, it may unload the using-tool panel, remove or reveal
 * scene objects by path, and destroy named tools through DestoryTool. OnDisable runs DestoryTool
 * and CloseSceneLoad again once a pickup has started.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PickUpTool : MonoBehaviour, IPointerClickHandler
{
	public bool autoPickup;

	public float autoPickupTime = 0.5f;

	public ToolType type;

	public string SpriteName;

	public string SceneName;

	public string Path;

	public string Step_Add;

	public List<string> Step_Need;

	public bool CloseUsing;

	public string DestoryToolName;

	public string destoryToolName2;

	public string closeSceneNamePath;

	public List<string> closeLoadPath;

	public List<string> openLoadPath;

	public GameObject close;

	public GameObject open;

	public Sprite pickSpirte;

	private bool finish;

	private Transform rawParent;

	public string combineName = string.Empty;

	public int UseTimes = 1;

	public string usingName = string.Empty;

	/// <summary>
	/// At -1, the using-tool unload, DestoryTool and CloseSceneLoad run without condition. At 0 or
	/// more, each of them waits for a specific child count, checked on the panel (count + 1) or on
	/// the original parent (count).
	/// </summary>
	public int closeUsingCount = -1;

	public enum ToolType
	{
		Untagged = 0,
		CanOpen = 1,
		Evidence = 2
	}

	/// <summary>
	/// Turning off raycasts stops a click from starting a second pickup while PickUpThis is pending
	/// by name for autoPickupTime seconds.
	/// </summary>
	private void Start()
	{
		if (autoPickup)
		{
			GetComponent<Image>().raycastTarget = false;
			Invoke("PickUpThis", autoPickupTime);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!autoPickup)
		{
			PickUpThis();
		}
	}

	private void PickUpThis()
	{
		// finish is only checked when Step_Need has entries. Otherwise it is the raycastTarget
		// switch-off below that stops repeat clicks.
		if (Step_Need.Count > 0 && (!Steps.CheckStep(Step_Need) || finish))
		{
			return;
		}
		// An empty usingName accepts any held tool, or none.
		if (usingName != string.Empty && Tools.GetUsingName() != usingName)
		{
			return;
		}
		// The original parent is kept so CloseSceneLoad can later count the siblings still left
		// under it.
		rawParent = transform.parent;
		SoundsManager.PlaySound_Pick();
		GetComponent<Image>().raycastTarget = false;
		if (!string.IsNullOrEmpty(Step_Add))
		{
			Steps.AddStep(Step_Add);
		}
		// Any tween already on the object is stopped so it can't fight the pickup motion.
		transform.DOKill();
		finish = true;
		// The delete path is taken while the object still sits under its scene parent.
		GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(transform));
		transform.SetParent(PanelManager.GetInstance().panel);
		transform.rotation = Quaternion.Euler(Vector3.zero);
		// Without children the object itself flies. It moves to centre at scale 1.8 in 0.3s, then
		// to the bag at scale 0, and the 0.6s fade ends about 0.9s after the start.
		if (transform.childCount == 0)
		{
			if (pickSpirte != null)
			{
				GetComponent<Image>().sprite = pickSpirte;
			}
			transform.DOMove(new Vector3(0f, 0f, transform.position.z), 0.3f);
			transform.DOScale(1.8f, 0.3f).OnComplete(delegate
			{
				DestoryTool();
				transform.DOMove(Tools.bag.position, 0.3f);
				transform.DOScale(0f, 0.3f);
				transform.GetComponent<Image>().DOFade(0f, 0.6f).OnComplete(delegate
				{
					GameSave.instance.SaveTools();
					if (CloseUsing)
					{
						if (closeUsingCount >= 0)
						{
							// transform.parent is now the panel, and this object is still one of
							// its children, hence the +1.
							if (transform.parent.childCount == closeUsingCount + 1)
							{
								PanelManager.UnLoadUsingTools();
							}
							else
							{
								Debug.Log(transform.parent.childCount);
							}
						}
						else
						{
							PanelManager.UnLoadUsingTools();
						}
					}
					CloseSceneLoad();
					if (close != null)
					{
						// Object.Destroy is deferred to the end of the frame, so close.transform
						// can still be read for its path.
						Object.Destroy(close);
						GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(close.transform));
					}
					if (open != null)
					{
						open.SetActive(true);
						GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(open.transform));
					}
					Object.Destroy(gameObject);
				});
			});
		}
		else if (transform.childCount == 1)
		{
			// With exactly one child, that child is the visible tool. The parent image is cleared,
			// and the child is moved to the panel and animated at scale 2.4 instead.
			Transform _realTool = transform.GetChild(0);
			GetComponent<Image>().color = Color.clear;
			GetComponent<Image>().DOKill();
			_realTool.GetComponent<Image>().raycastTarget = false;
			if (pickSpirte != null)
			{
				_realTool.GetComponent<Image>().sprite = pickSpirte;
			}
			_realTool.SetParent(transform.parent);
			_realTool.DOMove(new Vector3(0f, 0f, transform.position.z), 0.3f);
			_realTool.DOScale(2.4f, 0.3f).OnComplete(delegate
			{
				DestoryTool();
				_realTool.DOMove(Tools.bag.position, 0.3f);
				_realTool.DOScale(0f, 0.3f);
				_realTool.GetComponent<Image>().DOFade(0f, 0.6f).OnComplete(delegate
				{
					GameSave.instance.SaveTools();
					Debug.Log("Save_Tool");
					if (CloseUsing)
					{
						if (closeUsingCount >= 0)
						{
							if (transform.parent.childCount == closeUsingCount + 1)
							{
								PanelManager.UnLoadUsingTools();
							}
						}
						else
						{
							PanelManager.UnLoadUsingTools();
						}
					}
					CloseSceneLoad();
					if (close != null)
					{
						GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(close.transform));
						Object.Destroy(close);
					}
					if (open != null)
					{
						GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(open.transform));
						open.SetActive(true);
					}
					Object.Destroy(_realTool.gameObject);
					Object.Destroy(gameObject);
				});
			});
		}
		else
		{
			// With several children the object is destroyed at once, with no animation, yet the
			// inventory entry below is still created.
			Object.Destroy(gameObject);
		}
		// The inventory sprite key is SpriteName when it is set, otherwise the GameObject name.
		// type maps to the tag "CanOpen", "Evidence" or an empty string.
		if (!string.IsNullOrEmpty(SpriteName))
		{
			if (type == ToolType.CanOpen)
			{
				Tools.InitTools(name, SpriteName, "CanOpen", UseTimes, combineName);
			}
			else if (type == ToolType.Evidence)
			{
				Tools.InitTools(name, SpriteName, "Evidence", UseTimes, combineName);
				GameSave.instance.SaveEvidences(name);
			}
			else
			{
				Tools.InitTools(name, SpriteName, string.Empty, UseTimes, combineName);
			}
			GameSave.instance.SaveTools();
			GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(transform));
			Debug.Log("Save_Tool");
		}
		else
		{
			if (type == ToolType.CanOpen)
			{
				Tools.InitTools(name, name, "CanOpen", UseTimes, combineName);
			}
			else if (type == ToolType.Evidence)
			{
				Tools.InitTools(name, name, "Evidence", UseTimes, combineName);
				GameSave.instance.SaveEvidences(name);
			}
			else
			{
				Tools.InitTools(name, name, string.Empty, UseTimes, combineName);
			}
			GameSave.instance.SaveTools();
			Debug.Log("Save_Tool");
		}
		// The matching scene object is also removed, looked up as SceneName/name or SceneName/Path
		// and saved with a "Mains/" prefix. For example, SceneName "Room" and name "Key" give
		// "Room/Key" and "Mains/Room/Key".
		if (string.IsNullOrEmpty(SceneName))
		{
			Debug.Log(name + " : SceneName is Empty !");
		}
		else if (string.IsNullOrEmpty(Path))
		{
			Transform inScene = PanelManager.mainRoot.Find(SceneName + "/" + name);
			if (inScene != null)
			{
				Object.Destroy(inScene.gameObject);
			}
			GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + name);
		}
		else
		{
			Transform inScene = PanelManager.mainRoot.Find(SceneName + "/" + Path);
			if (inScene != null)
			{
				Object.Destroy(inScene.gameObject);
			}
			GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + Path);
		}
		// Adding the name as a step lets other components list these pickups in their Step_Need.
		if (type == ToolType.CanOpen || type == ToolType.Evidence)
		{
			Steps.AddStep(name);
		}
		// Only evidence goes on to show a per-level item under the panel. On level 3 this happens
		// for one named evidence only.
		if (type != ToolType.Evidence)
		{
			return;
		}
		if (GameStart.level == 1)
		{
			PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L1/F1").gameObject.SetActive(true);
		}
		else if (GameStart.level == 3 && name == "Y3DogDaliyPaper")
		{
			PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L3/F3").gameObject.SetActive(true);
		}
		else if (GameStart.level == 4)
		{
			PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L4/F4").gameObject.SetActive(true);
		}
		else if (GameStart.level == 6)
		{
			PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L6/F6").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Removes up to two inventory tools by name from Tools.ToolRoot. With closeUsingCount at 0 or
	/// more, each removal waits for the same panel child count as the using-tool unload. Names that
	/// aren't found are skipped.
	/// </summary>
	private void DestoryTool()
	{
		if (!string.IsNullOrEmpty(DestoryToolName))
		{
			if (closeUsingCount >= 0)
			{
				if (transform.parent.childCount == closeUsingCount + 1)
				{
					Transform tool = Tools.ToolRoot.Find(DestoryToolName);
					if (tool != null)
					{
						Object.Destroy(tool.gameObject);
					}
				}
			}
			else
			{
				Transform tool = Tools.ToolRoot.Find(DestoryToolName);
				if (tool != null)
				{
					Object.Destroy(tool.gameObject);
				}
			}
		}
		if (string.IsNullOrEmpty(destoryToolName2))
		{
			return;
		}
		if (closeUsingCount >= 0)
		{
			if (transform.parent.childCount == closeUsingCount + 1)
			{
				Transform tool = Tools.ToolRoot.Find(destoryToolName2);
				if (tool != null)
				{
					Object.Destroy(tool.gameObject);
				}
			}
		}
		else
		{
			Transform tool = Tools.ToolRoot.Find(destoryToolName2);
			if (tool != null)
			{
				Object.Destroy(tool.gameObject);
			}
		}
	}

	/// <summary>
	/// Does nothing without closeSceneNamePath. When gated, it runs only once the original parent
	/// has exactly closeUsingCount children left and at least one path list has entries.
	/// </summary>
	private void CloseSceneLoad()
	{
		if (!string.IsNullOrEmpty(closeSceneNamePath))
		{
			if (closeUsingCount >= 0)
			{
				if (rawParent.childCount == closeUsingCount)
				{
					Debug.Log("closeScene2");
					if (closeLoadPath.Count > 0 || openLoadPath.Count > 0)
					{
						DoPathCloseOpen();
					}
				}
			}
			else
			{
				DoPathCloseOpen();
			}
		}
	}

	/// <summary>
	/// Paths resolve under closeSceneNamePath. Close entries are destroyed and open entries
	/// activated, and each is saved with the "Mains/" prefix even when Find returns null.
	/// </summary>
	private void DoPathCloseOpen()
	{
		Debug.Log("close");
		if (closeLoadPath.Count > 0)
		{
			foreach (string item in closeLoadPath)
			{
				Transform target = PanelManager.mainRoot.Find(closeSceneNamePath + "/" + item);
				if (target != null)
				{
					Object.Destroy(target.gameObject);
				}
				GameSave.instance.SaveDeletePath("Mains/" + closeSceneNamePath + "/" + item);
			}
		}
		if (openLoadPath.Count <= 0)
		{
			return;
		}
		foreach (string item in openLoadPath)
		{
			Transform target = PanelManager.mainRoot.Find(closeSceneNamePath + "/" + item);
			if (target != null)
			{
				target.gameObject.SetActive(true);
			}
			GameSave.instance.SaveOpenPath("Mains/" + closeSceneNamePath + "/" + item);
		}
	}

	/// <summary>
	/// finish is set as soon as the pickup starts, so disabling or destroying the object
	/// mid-animation still runs tool removal and the scene close/open.
	/// </summary>
	private void OnDisable()
	{
		if (finish)
		{
			DestoryTool();
			CloseSceneLoad();
		}
	}
}
