using UnityEngine;

/// <summary>
/// One shared instance of T: the scene's own if there is one, else a new object made for it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    // Set by GameManager.OnDestroy once the last manager is gone; no new instance is made after it.
    protected static bool applicationIsQuitting = false;

    #region -- INSTANCE PROPERTY --

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
                return null;

            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                // None in the scene, so one is made on a new object
                if (_instance == null)
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return _instance;
        }
    }
    #endregion
}
