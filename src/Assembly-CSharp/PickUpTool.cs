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

	public int closeUsingCount = -1;

	public enum ToolType
	{
		Untagged = 0,
		CanOpen = 1,
		Evidence = 2
	}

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
		if (Step_Need.Count > 0 && (!Steps.CheckStep(Step_Need) || finish))
		{
			return;
		}
		if (usingName != string.Empty && Tools.GetUsingName() != usingName)
		{
			return;
		}
		rawParent = base.transform.parent;
		SoundsManager.PlaySound_Pick();
		GetComponent<Image>().raycastTarget = false;
		if (!string.IsNullOrEmpty(Step_Add))
		{
			Steps.AddStep(Step_Add);
		}
		base.transform.DOKill();
		finish = true;
		GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(base.transform));
		base.transform.SetParent(PanelManager.GetInstance().panel);
		base.transform.rotation = Quaternion.Euler(Vector3.zero);
		if (base.transform.childCount == 0)
		{
			if (pickSpirte != null)
			{
				GetComponent<Image>().sprite = pickSpirte;
			}
			base.transform.DOMove(new Vector3(0f, 0f, base.transform.position.z), 0.3f);
			base.transform.DOScale(1.8f, 0.3f).OnComplete(delegate
			{
				DestoryTool();
				base.transform.DOMove(Tools.bag.position, 0.3f);
				base.transform.DOScale(0f, 0.3f);
				base.transform.GetComponent<Image>().DOFade(0f, 0.6f).OnComplete(delegate
				{
					GameSave.instance.SaveTools();
					if (CloseUsing)
					{
						if (closeUsingCount >= 0)
						{
							if (base.transform.parent.childCount == closeUsingCount + 1)
							{
								PanelManager.UnLoadUsingTools();
							}
							else
							{
								Debug.Log(base.transform.parent.childCount);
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
						Object.Destroy(close);
						GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(close.transform));
					}
					if (open != null)
					{
						open.SetActive(true);
						GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(open.transform));
					}
					Object.Destroy(base.gameObject);
				});
			});
		}
		else if (base.transform.childCount == 1)
		{
			Transform _realTool = base.transform.GetChild(0);
			GetComponent<Image>().color = Color.clear;
			GetComponent<Image>().DOKill();
			_realTool.GetComponent<Image>().raycastTarget = false;
			if (pickSpirte != null)
			{
				_realTool.GetComponent<Image>().sprite = pickSpirte;
			}
			_realTool.SetParent(base.transform.parent);
			_realTool.DOMove(new Vector3(0f, 0f, base.transform.position.z), 0.3f);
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
			Object.Destroy(base.gameObject);
		}
		if (!string.IsNullOrEmpty(SpriteName))
		{
			if (type == PickUpTool.ToolType.CanOpen)
			{
				Tools.InitTools(base.name, SpriteName, "CanOpen", UseTimes, combineName);
			}
			else if (type == PickUpTool.ToolType.Evidence)
			{
				Tools.InitTools(base.name, SpriteName, "Evidence", UseTimes, combineName);
				GameSave.instance.SaveEvidences(base.name);
			}
			else
			{
				Tools.InitTools(base.name, SpriteName, string.Empty, UseTimes, combineName);
			}
			GameSave.instance.SaveTools();
			GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(base.transform));
			Debug.Log("Save_Tool");
		}
		else
		{
			if (type == PickUpTool.ToolType.CanOpen)
			{
				Tools.InitTools(base.name, base.name, "CanOpen", UseTimes, combineName);
			}
			else if (type == PickUpTool.ToolType.Evidence)
			{
				Tools.InitTools(base.name, base.name, "Evidence", UseTimes, combineName);
				GameSave.instance.SaveEvidences(base.name);
			}
			else
			{
				Tools.InitTools(base.name, base.name, string.Empty, UseTimes, combineName);
			}
			GameSave.instance.SaveTools();
			Debug.Log("Save_Tool");
		}
		if (string.IsNullOrEmpty(SceneName))
		{
			Debug.Log(base.name + " : SceneName is Empty !");
		}
		else if (string.IsNullOrEmpty(Path))
		{
			Transform transform = PanelManager.mainRoot.Find(SceneName + "/" + base.name);
			if (transform != null)
			{
				Object.Destroy(transform.gameObject);
			}
			GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + base.name);
		}
		else
		{
			Transform transform2 = PanelManager.mainRoot.Find(SceneName + "/" + Path);
			if (transform2 != null)
			{
				Object.Destroy(transform2.gameObject);
			}
			GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + Path);
		}
		if (type == PickUpTool.ToolType.CanOpen || type == PickUpTool.ToolType.Evidence)
		{
			Steps.AddStep(base.name);
		}
		if (type != PickUpTool.ToolType.Evidence)
		{
			return;
		}
		if (GameStart.level == 1)
		{
			Transform transform3 = PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L1/F1");
			transform3.gameObject.SetActive(true);
		}
		else if (GameStart.level == 3 && base.name == "Y3DogDaliyPaper")
		{
			Transform transform4 = PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L3/F3");
			transform4.gameObject.SetActive(true);
		}
		else if (GameStart.level == 4)
		{
			Transform transform5 = PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L4/F4");
			transform5.gameObject.SetActive(true);
		}
		else if (GameStart.level == 6)
		{
			Transform transform6 = PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L6/F6");
			transform6.gameObject.SetActive(true);
		}
	}

	private void DestoryTool()
	{
		if (!string.IsNullOrEmpty(DestoryToolName))
		{
			if (closeUsingCount >= 0)
			{
				if (base.transform.parent.childCount == closeUsingCount + 1)
				{
					Transform transform = Tools.ToolRoot.Find(DestoryToolName);
					if (transform != null)
					{
						Object.Destroy(transform.gameObject);
					}
				}
			}
			else
			{
				Transform transform2 = Tools.ToolRoot.Find(DestoryToolName);
				if (transform2 != null)
				{
					Object.Destroy(transform2.gameObject);
				}
			}
		}
		if (string.IsNullOrEmpty(destoryToolName2))
		{
			return;
		}
		if (closeUsingCount >= 0)
		{
			if (base.transform.parent.childCount == closeUsingCount + 1)
			{
				Transform transform3 = Tools.ToolRoot.Find(destoryToolName2);
				if (transform3 != null)
				{
					Object.Destroy(transform3.gameObject);
				}
			}
		}
		else
		{
			Transform transform4 = Tools.ToolRoot.Find(destoryToolName2);
			if (transform4 != null)
			{
				Object.Destroy(transform4.gameObject);
			}
		}
	}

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

	private void DoPathCloseOpen()
	{
		Debug.Log("close");
		if (closeLoadPath.Count > 0)
		{
			foreach (string item in closeLoadPath)
			{
				Transform transform = PanelManager.mainRoot.Find(closeSceneNamePath + "/" + item);
				if (transform != null)
				{
					Object.Destroy(transform.gameObject);
				}
				GameSave.instance.SaveDeletePath("Mains/" + closeSceneNamePath + "/" + item);
			}
		}
		if (openLoadPath.Count <= 0)
		{
			return;
		}
		foreach (string item2 in openLoadPath)
		{
			Transform transform2 = PanelManager.mainRoot.Find(closeSceneNamePath + "/" + item2);
			if (transform2 != null)
			{
				transform2.gameObject.SetActive(true);
			}
			GameSave.instance.SaveOpenPath("Mains/" + closeSceneNamePath + "/" + item2);
		}
	}

	private void OnDisable()
	{
		if (finish)
		{
			DestoryTool();
			CloseSceneLoad();
		}
	}
}
