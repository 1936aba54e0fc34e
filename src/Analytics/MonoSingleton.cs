using UnityEngine;

namespace Analytics
{
    /// <summary>
    /// Generic singleton base: T must be the deriving component type, so each T gets its own static
    /// instance and destroyed flag.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;
        private static bool s_IsDestroyed;

        public static T Instance
        {
            get
            {
                // Once the application quits, this returns null, so no new instance is made
                // while the objects are torn down.
                if (s_IsDestroyed)
                {
                    return null;
                }
                if (s_Instance == null)
                {
                    // An instance already in a scene is used first. One is created, and kept
                    // across scene loads, only when none exists.
                    s_Instance = FindObjectOfType(typeof(T)) as T;
                    if (s_Instance == null)
                    {
                        GameObject singletonObject = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(singletonObject);
                        s_Instance = singletonObject.AddComponent(typeof(T)) as T;
                    }
                }
                return s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            // Only the instance in use is forgotten; a duplicate's destruction leaves it alone.
            if (s_Instance == this)
            {
                Destroy(s_Instance);
                s_Instance = null;
            }
        }

        protected virtual void OnApplicationQuit()
        {
            s_IsDestroyed = true;
        }
    }
}
