/*
 * Starts an asynchronous load of SceneChanger's MyNextSceneName on Start, then yields at each
 * frame's end until the operation reports progress of 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    #region Mono

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadAsyncOperation());
    }

    #endregion

    #region Methods

    IEnumerator LoadAsyncOperation()
    {
        AsyncOperation gameLoad =
            SceneManager.LoadSceneAsync(SceneChanger.MyInstance.MyNextSceneName);
        while (gameLoad.progress < 1)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    #endregion
}
