/*
 * Bobs its object along Y, or along X when isX is set, using a DOTween yoyo loop. The loop starts
 * delayTime after Start, or after a click when needToClick is set. The moving flag stops clicks
 * from starting a second run, and the object is destroyed at the end unless stayNotDestroy is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Move_Up_Down : MonoBehaviour,IPointerClickHandler {
    public bool needToClick;//点击触发开关
    public bool isX;//运动方向，false：上下；true：左右
    public bool stayNotDestroy;//完成动作是否销毁
    public float upDistance = 1f;//运动的距离
    public float moveTime = 0.4f;//单次动作的时间
    public int times = 4;//动作的次数
    public Ease easeType = Ease.OutBack;//平滑方式
    public float delayTime = 0.2f;//延迟时间
    bool moving;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (needToClick && !moving)
        {
            // Set before the delay, so clicks made during delayTime are ignored as well.
            moving = true;
            Invoke("Move",delayTime);
        }
    }
	// Use this for initialization
	void Start () {
        if (!needToClick)
        {
            Invoke("Move", delayTime);
        }
        else
        {
            // Click-triggered objects must receive raycasts for OnPointerClick to fire.
            GetComponent<Image>().raycastTarget = true;
        }
	}
    void MoveUpDown()
    {
        // With yoyo loops, each pair of loops goes out and back: upDistance 1 and times 4 move up
        // 1, down, up, down, ending where the object started. OnKill clears moving so another
        // click can restart it.
        transform.DOMoveY(transform.position.y + upDistance, moveTime).SetEase(easeType).SetLoops(times, LoopType.Yoyo).OnKill(() => {
            moving = false;
            if (!stayNotDestroy)
                Destroy(this.gameObject);
        });
    }
    void MoveLR()
    {
        transform.DOMoveX(transform.position.x + upDistance, moveTime).SetEase(easeType).SetLoops(times, LoopType.Yoyo).OnKill(() => {
            moving = false;
            if (!stayNotDestroy)
                Destroy(this.gameObject);
        });
    }
    void Move()
    {
        if (!isX)
            MoveUpDown();
        else
            MoveLR();
    }
}
