// Stand-in for Stan's Assets' common parts: the scene-wide singleton base and the result of a call
// to a service.
using UnityEngine;

namespace SA.Common.Pattern
{
    // The one live T: found in the scene or made on first use, kept across scene loads.
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                        Object.DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }
    }
}

namespace SA.Common.Models
{
    public class Result
    {
        public readonly int response;
        public readonly string message;
        public Result(int response, string message) { this.response = response; this.message = message; }
        public bool isSuccess { get { return response == 0; } }
    }
}
