using UnityEngine;

/// <summary>
/// One live instance of T: Instance finds the one in the scene, or makes a GameObject named after
/// T that holds it. A T whose Awake reads Instance gets itself. OnInitialize runs once for each
/// instance; after a scene load has destroyed it, the next Instance finds or makes a new one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance = null;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                T instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    // Awake runs inside AddComponent, and if it reads Instance the lookup above
                    // finds this same component and initializes it there.
                    instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
                }
                if (m_Instance == null)
                {
                    m_Instance = instance;
                    m_Instance.OnInitialize();
                }
            }
            return m_Instance;
        }
    }

    public virtual void OnInitialize()
    {
    }
}
