/*
 * Applies the held tool, or none, to a spot when it is clicked. Once the required steps and the
 * held tool match, it adds a step, opens and closes scene objects by path and spends one use of
 * the tool. FirstFade then fades ShowTars in and HideTars out. As those fades end they call
 * FinalFade, which hasWork limits to one run, to fade FinalShowTars in and FinalHideTars out.
 * Opens and deletions are saved as they happen.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Put : MonoBehaviour, IPointerClickHandler
{
	public List<string> Step_Need;

	public string UsingName;

	public string Step_Add;

	public List<GameObject> ShowTars;

	public List<GameObject> FinalShowTars;

	public List<GameObject> FinalHideTars;

	public List<GameObject> HideTars;

	public List<string> ShowPaths;

	public List<string> HidePaths;

	public float ShowTime = 1f;

	public string SceneName = string.Empty;

	public string DestoryToolName = string.Empty;

	public bool onlyOnce = true;

	public bool destory = true;

	public bool WillDisappear;

	public string FinalOpenInScenePath;

	public string FinalCloseInScenePath;

	private bool hasWork;

	public void OnPointerClick(PointerEventData eventData)
	{
		// The sound plays on every click, including those rejected below.
		SoundsManager.PlaySound_PutOrDoor();
		if (Step_Need.Count > 0 && !Steps.CheckStep(Step_Need))
		{
			Debug.Log("Step not finish");
		}
		else
		{
			if (!string.IsNullOrEmpty(UsingName) && Tools.GetUsingName() != UsingName)
			{
				Debug.Log("Usingtool wrong : " + UsingName + " : " + Tools.GetUsingName());
				return;
			}
			// Without onlyOnce the spot stays clickable, but hasWork still limits FinalFade to the
			// first use.
			if (onlyOnce)
			{
				GetComponent<Image>().raycastTarget = false;
			}
			if (!string.IsNullOrEmpty(Step_Add))
			{
				Steps.AddStep(Step_Add);
			}
			// ShowPaths and HidePaths entries must exist under SceneName. The Final paths may be
			// missing and are saved either way.
			if (!string.IsNullOrEmpty(SceneName))
			{
				if (ShowPaths.Count > 0)
				{
					foreach (string item in ShowPaths)
					{
						PanelManager.mainRoot.Find(SceneName + "/" + item).gameObject.SetActive(true);
						GameSave.instance.SaveOpenPath("Mains/" + SceneName + "/" + item);
					}
				}
				if (HidePaths.Count > 0)
				{
					foreach (string item in HidePaths)
					{
						Object.Destroy(PanelManager.mainRoot.Find(SceneName + "/" + item).gameObject);
						GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + item);
					}
				}
				if (!string.IsNullOrEmpty(FinalOpenInScenePath))
				{
					Transform target = PanelManager.mainRoot.Find(SceneName + "/" + FinalOpenInScenePath);
					if (target != null)
					{
						target.gameObject.SetActive(true);
					}
					GameSave.instance.SaveOpenPath("Mains/" + SceneName + "/" + FinalOpenInScenePath);
					Debug.Log("Save_Open");
				}
				if (!string.IsNullOrEmpty(FinalCloseInScenePath))
				{
					Transform target = PanelManager.mainRoot.Find(SceneName + "/" + FinalCloseInScenePath);
					if (target != null)
					{
						Object.Destroy(target.gameObject);
					}
					GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + FinalCloseInScenePath);
					Debug.Log("Save_Hide");
				}
			}
			// A tool requirement uses up one use of the held tool through its ClickOnTools.
			if (!string.IsNullOrEmpty(UsingName))
			{
				Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
			}
			if (!string.IsNullOrEmpty(DestoryToolName))
			{
				Object.Destroy(Tools.ToolRoot.Find(DestoryToolName).gameObject);
			}
			FirstFade();
		}
	}

	private void FirstFade()
	{
		if (ShowTars.Count > 0)
		{
			foreach (GameObject showTar in ShowTars)
			{
				// With WillDisappear the object is not saved as opened, because it fades back out
				// and is destroyed.
				if (!WillDisappear)
				{
					GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(showTar.transform));
				}
				showTar.SetActive(true);
				Image imaShow = showTar.GetComponent<Image>();
				if (imaShow == null)
				{
					continue;
				}
				// Clickable images are blocked during the fade and re-enabled in OnKill, which
				// DOTween also fires when an auto-killed tween completes.
				if (imaShow.raycastTarget)
				{
					imaShow.raycastTarget = false;
					imaShow.DOFade(1f, ShowTime).OnKill(delegate
					{
						imaShow.raycastTarget = true;
						FinalFade();
						if (WillDisappear)
						{
							imaShow.DOFade(0f, ShowTime).OnKill(delegate
							{
								Object.Destroy(imaShow.gameObject);
							});
						}
						GameSave.instance.SaveTools();
						Debug.Log("Save_Put");
					});
					continue;
				}
				imaShow.DOFade(1f, ShowTime).OnKill(delegate
				{
					if (WillDisappear)
					{
						imaShow.DOFade(0f, ShowTime).OnKill(delegate
						{
							Object.Destroy(imaShow.gameObject);
						});
					}
					FinalFade();
					GameSave.instance.SaveTools();
					Debug.Log("Save_Put");
				});
			}
		}
		// With no HideTars, FinalFade is called here only when ShowTars is also empty. Otherwise
		// the ShowTars callbacks call it.
		if (HideTars.Count <= 0)
		{
			if (ShowTars.Count <= 0)
			{
				FinalFade();
				GameSave.instance.SaveTools();
			}
			return;
		}
		foreach (GameObject hideTar in HideTars)
		{
			GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(hideTar.transform));
			Image i = hideTar.GetComponent<Image>();
			if (i != null)
			{
				i.DOFade(0f, ShowTime).OnKill(delegate
				{
					// HideTars are destroyed here only when there is no final stage. Otherwise the
					// final fades destroy them, so they stay until those fades finish.
					if (FinalShowTars.Count <= 0 && FinalHideTars.Count <= 0)
					{
						Object.Destroy(hideTar);
						GameSave.instance.SaveTools();
						Debug.Log("Save_Put");
					}
					// With no ShowTars, the first hide fade to finish starts the final stage.
					if (ShowTars.Count <= 0)
					{
						FinalFade();
						GameSave.instance.SaveTools();
						Debug.Log("Save_Put");
					}
				});
			}
			else if (FinalShowTars.Count <= 0 && FinalHideTars.Count <= 0)
			{
				Object.Destroy(hideTar);
			}
		}
	}

	private void FinalFade()
	{
		// Every ShowTars and HideTars fade may call FinalFade, and this flag keeps it to one run.
		if (hasWork)
		{
			return;
		}
		hasWork = true;
		if (FinalShowTars.Count > 0)
		{
			foreach (GameObject finalShowTar in FinalShowTars)
			{
				GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(finalShowTar.transform));
				finalShowTar.SetActive(true);
				Image imaShow = finalShowTar.GetComponent<Image>();
				if (imaShow == null)
				{
					continue;
				}
				if (imaShow.raycastTarget)
				{
					imaShow.raycastTarget = false;
					imaShow.DOFade(1f, ShowTime).OnKill(delegate
					{
						imaShow.raycastTarget = true;
						if (HideTars.Count > 0)
						{
							foreach (GameObject hideTar in HideTars)
							{
								Object.Destroy(hideTar);
							}
						}
					});
				}
				else
				{
					imaShow.DOFade(1f, ShowTime);
				}
			}
		}
		if (FinalHideTars.Count <= 0)
		{
			return;
		}
		foreach (GameObject finalHideTar in FinalHideTars)
		{
			GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(finalHideTar.transform));
			Image imaHide = finalHideTar.GetComponent<Image>();
			if (imaHide != null)
			{
				imaHide.DOFade(0f, ShowTime).OnKill(delegate
				{
					// When there are final shows, their fades remove HideTars. Otherwise each
					// final hide fade does.
					if (HideTars.Count > 0 && FinalShowTars.Count <= 0)
					{
						foreach (GameObject hideTar in HideTars)
						{
							Object.Destroy(hideTar);
						}
					}
					Object.Destroy(imaHide.gameObject);
				});
			}
			else
			{
				Object.Destroy(finalHideTar);
			}
		}
	}
}
