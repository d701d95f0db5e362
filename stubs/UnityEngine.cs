// Stand-in for the Unity engine: a GameObject wakes its components as the engine does.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour { }

    public class GameObject(string name)
    {
        public string name = name;
        private bool m_active = true;
        private readonly List<MonoBehaviour> m_components = new();
        private readonly List<MonoBehaviour> m_asleep = new();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            m_components.Add(component);
            m_asleep.Add(component);
            SetActive(m_active);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour => (T)m_components.Find(c => c is T);

        /// <summary>
        /// Only Awake is invoked here, and only a non-public one; Unity also calls OnEnable on
        /// activation and finds Awake at any access level.
        /// </summary>
        public void SetActive(bool value)
        {
            m_active = value;
            if (!value) return;
            foreach (MonoBehaviour component in m_asleep)
                component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            m_asleep.Clear();
        }
    }
}
