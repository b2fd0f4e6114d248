/*
 * Keeps settings shared by all scenes and moves between scenes. Awake picks the platform name and
 * a lens factor, and writes default prefs on the first run. Start waits Duration seconds and
 * resumes any GameControl; on the two sponsor scenes it waits three more seconds, then loads main,
 * or language if no locale is saved. LoadScene pauses the game and blocks quitting before it waits
 * and loads.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Butler : MonoBehaviour
{
    [NonSerialized]
    public static int Duration = 1;
    [NonSerialized]
    public static bool goTick;
    [NonSerialized]
    public static int defTimeout = -2;
    [NonSerialized]
    public static string platform;
    [NonSerialized]
    public static double lens = 1;
    [NonSerialized]
    public static string episodeByLevel = ":2:10:20:30:";

    public virtual void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
            platform = "Android";
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            platform = "iOS";
        else
            platform = "desktop";
        double aspect = (double)Screen.width / Screen.height;
        // Screens narrower than 3:2 get a larger lens: 4:3 gives 1.5 / 1.333 = 1.125, while 16:9
        // keeps 1.
        lens = aspect < 1.5 ? 1.5 / aspect : 1;
        // Defaults are written only when max_level has never been saved.
        if (!PlayerPrefs.HasKey("max_level"))
        {
            PlayerPrefs.SetInt("max_level", 1);
            PlayerPrefs.SetInt("coins", 3);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.Save();
        }
    }

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(Duration);
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");
        if (controller)
            ((GameControl)controller.GetComponent(typeof(GameControl))).GameResume();
        if (Application.loadedLevelName == "sponsor" || Application.loadedLevelName == "sponsor_da")
        {
            yield return new WaitForSeconds(3f);
            StartCoroutine_Auto(LoadScene(PlayerPrefs.HasKey("locale") ? "main" : "language", false));
        }
    }

    public virtual IEnumerator LoadScene(string scene, bool clean)
    {
        GameControl.isPaused = true;
        GameControl.quitEnabled = false;
        yield return new WaitForSeconds(Duration);
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");
        if (clean && controller)
            ((GameControl)controller.GetComponent(typeof(GameControl))).RecursiveDelete();
        Application.LoadLevel(scene);
    }

    public virtual IEnumerator Replay()
    {
        return LoadScene(Application.loadedLevelName, true);
    }

    // wraps text at spaces into lines of at most width characters; a longer word stands alone on its line
    public static string FormatString(string text, int width)
    {
        string result = "";
        string line = "";
        foreach (string word in text.Split(' '))
        {
            // With width 4, "a bb ccc" keeps "a bb" together (1 + 1 + 2 = 4 is not over), then 4 +
            // 1 + 3 = 8 breaks before ccc, giving "a bb\nccc". Empty text gives an empty string.
            if (line.Length > 0 && line.Length + 1 + word.Length > width)
            {
                result += line + "\n";
                line = word;
            }
            else
                line = line.Length > 0 ? line + " " + word : word;
        }
        return result + line;
    }
}
