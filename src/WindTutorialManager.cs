using UnityEngine;

/// <summary>
/// Shows the wind tutorial and remembers that it was shown.
/// </summary>
public class WindTutorialManager : MonoBehaviour
{
    public GameObject _tutorialObj;

    public void WindTutorial()
    {
        _tutorialObj.SetActive(true);
        PlayerPrefs.SetString("WIND_TUTORIAL", "TRUE");
    }
}
