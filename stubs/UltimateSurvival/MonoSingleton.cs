// Stand-in for the UltimateSurvival asset's MonoSingleton: the one instance in the scene, else a
// new one on a new object.
using UnityEngine;

namespace UltimateSurvival
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                return _instance;
            }
        }
    }
}
