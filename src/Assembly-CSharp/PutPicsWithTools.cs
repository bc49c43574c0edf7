/*
 * Takes a series of held tools on one spot. Each matching tool uses up one use and reveals the
 * openTars or openTarsPaths entry at its slot index. It also removes the closeTars or
 * closeTarsPaths entry at that index. After every slot in usingToolNames is filled, it adds
 * step_Add, applies the final open and close lists and destroys itself.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PutPicsWithTools : MonoBehaviour, IPointerClickHandler
{
	public List<string> usingToolNames;

	public string step_Add;

	public List<GameObject> openTars;

	public List<GameObject> closeTars;

	public List<GameObject> finalOpenTars;

	public List<GameObject> finalCloseTars;

	public string sceneName;

	public List<string> openTarsPaths;

	public List<string> closeTarsPaths;

	public List<string> finalOpenTarsPaths;

	public List<string> finalCloseTarsPaths;

	public bool SameTool;

	public bool NotFade;

	public float fadeTime = 0.6f;

	private int remainTimes;

	private int index;

	private void Start()
	{
		// remainTimes counts the slots still to be filled.
		remainTimes = usingToolNames.Count;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!SameTool)
		{
			// Without SameTool the whole list is searched each click. With it, the search starts
			// at the number of tools used so far: for ["Nail","Nail"], the second click starts at
			// slot 1.
			index = 0;
		}
		for (int i = index; i < usingToolNames.Count; i++)
		{
			if (!string.Equals(Tools.GetUsingName(), usingToolNames[i]))
			{
				continue;
			}
			index++;
			// A null entry stops that slot from matching again.
			usingToolNames[i] = null;
			Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
			if (openTars.Count > i)
			{
				openTars[i].SetActive(true);
				if (!NotFade)
				{
					openTars[i].GetComponent<Image>().DOFade(1f, fadeTime);
				}
			}
			if (closeTars.Count > i)
			{
				Object.Destroy(closeTars[i]);
			}
			if (!string.IsNullOrEmpty(sceneName))
			{
				if (openTarsPaths.Count > i)
				{
					// Path entries are found without a null check, so they must exist under
					// sceneName.
					PanelManager.mainRoot.Find(sceneName + "/" + openTarsPaths[i]).gameObject.SetActive(true);
				}
				if (closeTarsPaths.Count > i)
				{
					Object.Destroy(PanelManager.mainRoot.Find(sceneName + "/" + closeTarsPaths[i]).gameObject);
				}
			}
			remainTimes--;
			if (remainTimes < 1)
			{
				if (!string.IsNullOrEmpty(step_Add))
				{
					Steps.AddStep(step_Add);
				}
				if (finalOpenTars.Count > 0)
				{
					for (int j = 0; j < finalOpenTars.Count; j++)
					{
						finalOpenTars[j].SetActive(true);
					}
				}
				if (finalCloseTars.Count > 0)
				{
					for (int j = 0; j < finalCloseTars.Count; j++)
					{
						Object.Destroy(finalCloseTars[j]);
					}
				}
				if (!string.IsNullOrEmpty(sceneName))
				{
					if (finalOpenTarsPaths.Count > 0)
					{
						for (int j = 0; j < finalOpenTarsPaths.Count; j++)
						{
							PanelManager.mainRoot.Find(sceneName + "/" + finalOpenTarsPaths[j]).gameObject.SetActive(true);
						}
					}
					if (finalCloseTarsPaths.Count > 0)
					{
						for (int j = 0; j < finalCloseTarsPaths.Count; j++)
						{
							Object.Destroy(PanelManager.mainRoot.Find(sceneName + "/" + finalCloseTarsPaths[j]).gameObject);
						}
					}
				}
				Object.Destroy(gameObject);
			}
			// At most one slot is filled per click, even if the held tool matches several.
			break;
		}
	}
}
