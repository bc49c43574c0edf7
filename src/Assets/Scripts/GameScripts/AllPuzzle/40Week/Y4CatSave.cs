/*
 * Restores where the cat ended up. If Y4Cat is 1 or 2, the script stops the animator, moves the
 * cat onto that hole and destroys the hole. Any other value leaves the cat animating.
 */
using UnityEngine;

public class Y4CatSave : MonoBehaviour
{
    public Transform hole1;
    public Transform hole2;
    private void Start()
    {
        if (PlayerPrefs.GetInt("Y4Cat") == 1)
        {
            GetComponent<Animator>().enabled = false;
            transform.position = hole1.position;
            Destroy(hole1.gameObject);
        }
        else if (PlayerPrefs.GetInt("Y4Cat") == 2)
        {
            GetComponent<Animator>().enabled = false;
            transform.position = hole2.position;
            Destroy(hole2.gameObject);
        }
    }
}
