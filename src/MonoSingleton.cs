using UnityEngine;

/// <summary>
/// A component that exists once. Instance returns the live one, or makes an object named after T.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is made in its place.
            if (instance == null)
            {
                // AddComponent on an active object runs Awake at once, which records the instance.
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = (T)this;
    }

    /// <summary>
    /// Does nothing itself: calling it through Instance is what creates the object.
    /// </summary>
    public void Setup()
    {
    }
}
