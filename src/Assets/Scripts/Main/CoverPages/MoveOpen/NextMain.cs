using UnityEngine;

/// <summary>
/// 下一页按钮的动画移动
/// </summary>
public class NextMain : MonoBehaviour {
    float x, y;
	// Use this for initialization
	void Start () {
        x = transform.position.x;
        y = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
        // PingPong(Time.time, 0.5) runs 0..0.5, so divided by 5 the x offset is 0..0.1. z is
        // forced to 0.
        transform.position = new Vector3(x + Mathf.PingPong(Time.time,0.5f) / 5, y, 0);
    }
}
