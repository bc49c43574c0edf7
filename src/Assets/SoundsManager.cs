/*
 * Persistent audio player. The first instance becomes the singleton, survives scene loads and
 * starts its assigned audiosource two seconds after Start, while later copies destroy themselves.
 * Static PlaySound methods play one-shot clips and return silently when no instance exists yet, so
 * callers need no null checks. The one-shots and pause/play use the first AudioSource component on
 * the singleton's object, while Start uses the audiosource field.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
    public static SoundsManager instance;

    public AudioClip Pick;
    public AudioClip LoadPanel;
    public AudioClip Put;
    public AudioClip KeySound;
    public AudioClip InvokeTool;
    public AudioClip OpenTool;
    public AudioClip Back;
    public AudioClip OpenDoor;
    public AudioClip Congratulations;
    public AudioClip Bubble;
    public AudioSource audiosource;
    /// <summary>
    /// Volume scale passed to most one-shots; it is fixed at 1, and PlaySound_Pick does not pass
    /// it.
    /// </summary>
    float gameSound = 1.0f;

    void Start()
    {
        if(instance == null)
        {
            instance = this;
        }

        // Checked after the assignment so that a duplicate from a reloaded scene is destroyed and
        // the original keeps playing.
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        // The delay is in seconds.
        audiosource.PlayDelayed(2);
    }

    public void PauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void PlayMusic()
    {
        GetComponent<AudioSource>().Play();
    }

    //播放拿取东西的音效
    public static void PlaySound_Pick()
    {
        if (instance == null)
        {
            return;
        }
        // Plays at the clip's default volume without the gameSound scale; one-shots overlap the
        // music rather than stopping it.
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Pick);
    }
    //播放加载面板的音效
    public static void PlaySound_LoadPanel()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.LoadPanel, instance.gameSound);
    }
    //放置物件或者开、关门的音效
    public static void PlaySound_PutOrDoor()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Put, instance.gameSound);
    }
    //开锁音效
    public static void PlaySound_Key()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.KeySound, instance.gameSound);
    }
    //使用工具音效
    public static void PlaySound_UseTool()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.InvokeTool, instance.gameSound);
    }
    //打开工具箱音效
    public static void PlaySound_OpenTool()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.OpenTool, instance.gameSound);
    }
    //返回
    public static void PlaySound_Back()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Back, instance.gameSound);
    }
    //开大门
    public static void PlaySound_OpenDoor()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.OpenDoor, instance.gameSound);
    }

    //祝贺
    public static void PlaySound_Congratulation()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Congratulations, instance.gameSound);
        Debug.Log("con");
    }
    //气泡声音
    public static void PLaySound_Bubble()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Bubble, instance.gameSound);
    }

    /// <summary>
    /// Plays any clip the caller passes, with the same scale and the same silent return when there
    /// is no instance.
    /// </summary>
    public static void PlayAClicp(AudioClip au)
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(au, instance.gameSound);
    }
}
