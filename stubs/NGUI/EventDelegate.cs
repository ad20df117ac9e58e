// Stand-in for NGUI (Tasharen, asset store): EventDelegate, a target component plus a method
// name called by reflection with its Parameter values; UIButton/UIToggle/UISlider hold lists of them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public Type expectedType = typeof(void);
        object m_value;
        bool m_hasValue;

        /// <summary>A value set directly, else obj.</summary>
        public object value
        {
            get { return m_hasValue ? m_value : obj == null ? null : obj; }
            set { m_value = value; m_hasValue = true; }
        }
    }

    MonoBehaviour m_target;
    string m_methodName;
    MethodInfo m_method;
    public Parameter[] parameters;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    /// <summary>Binds the target's method (any access level, the class or its bases); parameters is sized to its parameter count.</summary>
    public void Set(MonoBehaviour target, string methodName)
    {
        m_target = target;
        m_methodName = methodName;
        m_method = null;
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            for (Type t = target.GetType(); t != null && m_method == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == methodName) { m_method = mi; break; }
                }
            }
            if (m_method == null)
            {
                Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            }
        }
        ParameterInfo[] infos = m_method != null ? m_method.GetParameters() : new ParameterInfo[0];
        parameters = new Parameter[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            parameters[i] = new Parameter { expectedType = infos[i].ParameterType };
        }
    }

    /// <summary>True while the target is alive and the method was found.</summary>
    public bool isValid { get { return m_target != null && m_method != null; } }

    /// <summary>Calls the method with the parameter values; false if the target is gone.</summary>
    public bool Execute()
    {
        if (!isValid)
        {
            return false;
        }
        ParameterInfo[] infos = m_method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            object v = parameters != null && i < parameters.Length && parameters[i] != null ? parameters[i].value : null;
            args[i] = Convert(v, infos[i].ParameterType);
        }
        try
        {
            m_method.Invoke(m_target, args);
        }
        catch (TargetInvocationException ex) when (ex.InnerException != null)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
        }
        return true;
    }

    static object Convert(object v, Type type)
    {
        if (v == null || (v is UnityEngine.Object uo && uo == null))
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type.IsInstanceOfType(v)) return v;
        // A component stands for its object and an object for its component, as NGUI's inspector allows.
        if (type == typeof(GameObject) && v is Component c) return c.gameObject;
        if (typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = v is Component comp ? comp.gameObject : v as GameObject;
            if (go != null) return go.GetComponent(type);
        }
        if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
        {
            return System.Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
        }
        return v;
    }

    /// <summary>Adds the delegate unless one with the same target and method is already there.</summary>
    public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return null;
        foreach (EventDelegate d in list)
        {
            if (d != null && ReferenceEquals(d.m_target, ev.m_target) && d.m_methodName == ev.m_methodName)
            {
                return d;
            }
        }
        list.Add(ev);
        return ev;
    }

    /// <summary>Runs every delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null) d.Execute();
        }
    }

    public override string ToString()
    {
        return (m_target != null ? m_target.GetType().Name : "null") + "/" + m_methodName;
    }
}
