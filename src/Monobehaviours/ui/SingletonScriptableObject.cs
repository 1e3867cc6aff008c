/*
 * Lazily loads a single asset of type T from any Resources folder and caches it in a static field.
 * If no asset is found it throws. If several are found it logs a warning and uses the first one
 * returned.
 */
using System;
using UnityEngine;

namespace Monobehaviours.ui
{
    public class SingletonScriptableObject<T> : ScriptableObject
        where T : SingletonScriptableObject<T>
    {
        private static T _instace;
        public static T Instance
        {
            get
            {
                if (_instace == null)
                {
                    // An empty path loads every T asset under all Resources folders.
                    var instaces = Resources.LoadAll<T>("");

                    if (instaces == null || instaces.Length < 1)
                    {
                        throw new Exception("could not finnd any singleton scriptable object in the resources");
                    }
                    if (instaces.Length > 1)
                    {
                        Debug.LogWarning("multiple instance found");
                    }

                    _instace = instaces[0];
                }

                return _instace;
            }
        }
    }
}
