/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using UnityEngine;

public class WorldSceneLoaded : MonoBehaviour
{
    #region Mono

    #endregion

    #region Methods

    #endregion
}
