/*
 * Rotates its object about Z by rotateAngle with DOTween, starting delayTime after Start, or
 * delayTime after a click when needToClick is set. Once the tween is killed, FinishDo may make the
 * object clickable again and destroys it unless stay is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Move_Rotate_Auto : MonoBehaviour,IPointerClickHandler {
    public float rotateAngle;//旋转角度
    public float rotateTime;//旋转时间
    public float delayTime;//延迟时间
    public bool needToClick;//是否需要点击触发
    public int loopTimes;//循环次数
    public LoopType loopType = LoopType.Restart;//循环模式
    public bool stay;//是否保留
    public Ease ease = Ease.Linear;//运动类型
    public bool onlyOnce = true;//是否只运动一次
    public void OnPointerClick(PointerEventData eventData)
    {
        if (needToClick)//当需要点击才触发的时候
        {
            Invoke("RotateThis", delayTime);
        }
    }
	// Use this for initialization
	void Start () {
        if (!needToClick)
        {
            Invoke("RotateThis", delayTime);
        } 
	}
    //动起来
    void RotateThis()
    {
        // Clicks stay blocked from here on; only FinishDo with onlyOnce false turns them back on.
        transform.GetComponent<Image>().raycastTarget = false;
        // The target angle is absolute: a current Z of 30 and rotateAngle 90 give 120. OnKill
        // fires when the finished tween is removed, so FinishDo runs after all loops.
        transform.DORotate(new Vector3(0,0,transform.rotation.eulerAngles.z + rotateAngle), rotateTime)
            .SetEase(ease).SetLoops(loopTimes, loopType).OnKill(FinishDo);

    }
    //完成运动后
    void FinishDo()
    {
        if(!onlyOnce)
            transform.GetComponent<Image>().raycastTarget = true;
        if (!stay)
            Destroy(this.gameObject);
    }
}
