/*
 * Fires DoSeconds3 each 3 seconds and DoSeconds5 each 5 seconds of idle time; a mouse click or any
 * touch restarts both timers.
 */
using UnityEngine;

public class EachSecondsDo : MonoBehaviour {
    float seconds3;
    float seconds5;
    public static System.Action DoSeconds3 = () =>
    {
        Debug.Log("3");
    };
    public static System.Action DoSeconds5 = () =>
    {
        Debug.Log("5");
    };

    void Update()
    {
        // While a finger stays down, touchCount stays above zero, so both timers reset every frame
        // and neither action fires.
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
        {
            seconds3 = seconds5 = Time.time;
            return;
        }
        if (Time.time - seconds3 > 3)
        {
            Seconds3Fun();
        }
        if (Time.time - seconds5 > 5)
        {
            Seconds5Fun();
        }
    }
    void Seconds3Fun()
    {
        DoSeconds3();
        seconds3 = Time.time;
    }
    void Seconds5Fun()
    {
        DoSeconds5();
        seconds5 = Time.time;
    }
}
