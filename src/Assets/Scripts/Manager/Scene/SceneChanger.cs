using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives scene changes through animated transitions. ChangeScene stores the target name and sets
/// "Started" on the chosen transition Animator. SceneTransition forwards OnFadeStart and
/// OnFadeComplete here. OnFadeComplete runs onSceneChanged, resets the animator and loads the
/// stored scene. OnFadeStart switches on the active scene's name to fire one-shot per-scene
/// actions, load or create settings, and toggle the world camera.
/// </summary>
public class SceneChanger : MonoBehaviour
{
    #region Mechanics

    #endregion

    #region Static
    private static SceneChanger instance;
    public static SceneChanger MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SceneChanger>();
            }

            return instance;
        }
    }
    #endregion

    #region Properties

    /// <summary>
    /// LoadingManager reads this to know which scene to load asynchronously.
    /// </summary>
    public string MyNextSceneName
    {
        get { return nextSceneName; }
        set { nextSceneName = value; }
    }

    /// <summary>
    /// Becomes true only once this component's Start has run.
    /// </summary>
    public bool IsCreated
    {
        get { return created; }
    }

    #endregion

    #region Attributes

    private string nextSceneName = "";

    #endregion

    #region Events
    /// <summary>
    /// Multicast callback built up by ChangeScene. OnFadeComplete invokes it once before loading
    /// and then clears it.
    /// </summary>
    public UnityEngine.Events.UnityAction onSceneChanged;
    /// <summary>
    /// These scene-specific actions are cleared by ExecuteAction after firing, so each subscription
    /// runs at most once. onSceneStarted is never cleared and fires on every OnFadeStart.
    /// </summary>
    public UnityEngine.Events.UnityAction onWorldStarted;
    public UnityEngine.Events.UnityAction onSettingsStarted;
    public UnityEngine.Events.UnityAction onBattleStarted;
    public UnityEngine.Events.UnityAction onMainMenuStarted;
    public UnityEngine.Events.UnityAction onSceneStarted;
    #endregion

    #region Serializefields
    /// <summary>
    /// Index 0 is used by ChangeScene and index 1 by ChangeSceneInstantly, so at least two
    /// animators are needed.
    /// </summary>
    [SerializeField] private Animator[] transitions;
    #endregion

    #region Variables
    private int transitionIndex;
    private bool created;
    #endregion

    #region Mono
    // Start is called before the first frame update
    void Start()
    {
        created = true;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Este metodo se llama al comenzar la transicion de una escena. Segun la escena
    /// activa ejecuta la accion correspondiente, carga o guarda las opciones y
    /// activa o desactiva la camara del mundo.
    /// </summary>
    public void OnFadeStart()
    {
        // Must match the path SaveSystem builds internally.
        string persistentPath = Application.persistentDataPath + "/settings.mau";

        // The camera is turned off first and re-enabled only in the World or Restroom branch.
        if (WorldCamera.MyInstance != null)
        {
            WorldCamera.MyInstance.SetEnabled(false);
        }
        if (SceneManager.GetActiveScene().name == "Main Menu")
        {
            ExecuteAction(ref onMainMenuStarted);

            // Settings load only when a saved file already exists.
            if (SaveSystem.PathExists(persistentPath))
            {
                SaveManager.MyInstance.LoadSettings();
            }
        }
        else if (SceneManager.GetActiveScene().name == "Settings")
        {
            ExecuteAction(ref onSettingsStarted);
            // Writes a file first if none exists, so the LoadSettings call that follows always has
            // something to read.
            if (!SaveSystem.PathExists(persistentPath))
            {
                SaveSystem.SaveSettings();
            }
            SaveManager.MyInstance.LoadSettings();
        }
        else if (SceneManager.GetActiveScene().name == "World" || SceneManager.GetActiveScene().name == "Restroom")
        {
            WorldCamera.MyInstance.SetEnabled(true);
            ExecuteAction(ref onWorldStarted);
        }
        else if (SceneManager.GetActiveScene().name == "Battle")
        {
            ExecuteAction(ref onBattleStarted);
        }

        onSceneStarted?.Invoke();
    }

    /// <summary>
    /// Taken by ref so that setting it to null clears the caller's field itself. Delegates are
    /// immutable, so clearing a by-value copy would leave the subscribers in place.
    /// </summary>
    public void ExecuteAction(ref UnityEngine.Events.UnityAction action)
    {
        if (action != null)
        {
            action.Invoke();
            action = null;
        }
    }

    public void OnFadeComplete()
    {
        if (onSceneChanged != null)
        {
            onSceneChanged.Invoke();
            onSceneChanged = null;
        }
        transitions[transitionIndex].SetBool("Started", false);
        SceneManager.LoadScene(MyNextSceneName);
    }

    public void ChangeScene(string sceneName, UnityEngine.Events.UnityAction onComplete)
    {
        if (onComplete != null)
        {
            // Handlers accumulate with += until the next OnFadeComplete, so two ChangeScene calls
            // before a fade completes run both callbacks.
            onSceneChanged += onComplete;
        }

        MyNextSceneName = sceneName;
        ChangeTransition(0);
        transitions[transitionIndex].SetBool("Started", true);
    }

    public void ChangeScene(string sceneName)
    {
        MyNextSceneName = sceneName;
        ChangeTransition(0);
        transitions[transitionIndex].SetBool("Started", true);
    }

    /// <summary>
    /// Same as ChangeScene but uses transition animator 1.
    /// </summary>
    public void ChangeSceneInstantly(string sceneName)
    {
        MyNextSceneName = sceneName;
        ChangeTransition(1);
        transitions[transitionIndex].SetBool("Started", true);
    }

    public void ChangeTransition(int transitionIndex)
    {
        this.transitionIndex = transitionIndex;
    }

    /// <summary>
    /// Este metodo sirve para volver al menu principal, para ello se le
    /// añade a la UnityAction de OnMainMenuStarted una funcion que destruye
    /// todos los objetos que han llamado al metodo DontDestroyOnLoad
    /// </summary>
    public void ReturnToMenu()
    {
        //Destruimos todos los objetos marcados
        DontDestroyOnLoad[] worldObjects = FindObjectsOfType<DontDestroyOnLoad>();
        // The DontDestroyOnLoad objects are gathered now and captured by the closure. Destroying
        // them, the player and any world camera waits until the Main Menu's OnFadeStart fires
        // onMainMenuStarted.
        onMainMenuStarted += delegate ()
        {
            for (int i = 0; i < worldObjects.Length; i++)
            {
                Destroy(worldObjects[i].gameObject);
            }

            Destroy(PlayerController.MyInstance.gameObject);
            if (WorldCamera.MyInstance != null)
            {
                Destroy(WorldCamera.MyInstance.gameObject);
            }
        };
        ChangeScene("Main Menu");
    }

    #endregion
}
