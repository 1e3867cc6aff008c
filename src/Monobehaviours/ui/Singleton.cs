using UnityEngine;

namespace Monobehaviours.ui
{
    /*
    Usage: public class YourClass : Singleton<YourClass> {}
    Info : In the inspector no reference is visible cause its dynamically created or used when one is already present in the level.
    Its a singleton without serialized fields. Meaning makes it more foolproof. It acts as a manager.
    Simple implementation of the Unity Singleton, can be anything derived from Monobehaviours
    */
    public abstract class Singleton<T> : MonoBehaviour where T : Component
    {
        /// <summary>
        /// One cached instance per closed type T, shared across scenes.
        /// </summary>
        private static T _instance;
        
        // This is a hotfix to resolve the UnityEditor issue about MissingReferenceException
        private static bool _applicationIsQuitting;

        /// <summary>
        /// Returns null while quitting; otherwise finds an existing T or creates a new GameObject
        /// named after T, so callers always get an instance during normal play.
        /// </summary>
        public static T Instance
        {
            get
            {
                // If we already tearing it down due to the application quitting then do not referene it
                if (_applicationIsQuitting)
                {
                    return null;
                }

                if (_instance == null)
                {
                    // Just find a MB of type T that already exists
                    _instance = FindObjectOfType<T>();

                    // if we dont find any, then just create one dynamically
                    if (_instance == null)
                    {
                        var g = new GameObject();
                        g.name = typeof(T).Name;
                        _instance = g.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The first instance awakened becomes the singleton and survives scene loads; any later
        /// copy destroys its whole GameObject, so nothing else should live on that object.
        /// </summary>
        protected virtual void Awake()
        {
            //If there is no instance already , set instance to this and do not destroy on load
            if (_instance == null)
            {
                _instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            //If an instance already exists that is not this one, destroy this
            else if (_instance != this as T)
            {
                Destroy(gameObject);
            }
            //If an instance of this already exists and it is this instance, do not destroy on load
            else
            {
                DontDestroyOnLoad(gameObject);
            }
         
        }

        private void OnApplicationQuit()
        {
            // Set once and never cleared, so Instance stays null for the rest of the session.
            _applicationIsQuitting = true;
        }
    }
}
