using UnityEngine;

/// <summary>
/// Lives across scenes as a single instance, holds the shared managers and loads the tables once.
/// </summary>
public class DontDestroyManager : MonoBehaviour
{
    public static DontDestroyManager instance = null;

    public ImageContainerManager _imageContainerManager;
    public ProbabilityGotchaManager _probabilityGotchaManager;

    //  A later copy, made when a scene holding one loads again, removes itself.
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            GLManager.LoadTables();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
