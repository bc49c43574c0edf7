/*
 * Keeps one banner-ad object alive across scenes: the first Start claims the static instance,
 * later copies destroy themselves, and the banner is shown unless PlayerPrefs "ADS" holds 6.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 横幅广告，购买去广告后不再显示
/// </summary>
public class ADS : MonoBehaviour {
    public static ADS instance;
    public string bannerId = "banner";

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        if (PlayerPrefs.GetInt("ADS") != 6)
        {
            Advertisement.Banner.Show(bannerId);
        }
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }
}
