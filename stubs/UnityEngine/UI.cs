// Stand-in for the Unity engine: events with persistent calls, scene loading, the UI widgets and the
// TextMeshPro types the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // A call set in the inspector: target object, method name and an optional fixed argument.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
        public bool hasArgument;

        internal void Invoke(object[] dynamicArgs)
        {
            if (target == null) return;
            var go = target as GameObject;
            IEnumerable<object> owners = go != null ? go.comps.Cast<object>().Append(go) : new object[] { target };
            foreach (var owner in owners)
            {
                var m = owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (hasArgument ? 1 : dynamicArgs.Length));
                if (m == null) continue;
                object[] args = dynamicArgs;
                if (hasArgument)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    object a = argument;
                    if (a is GameObject g && typeof(Component).IsAssignableFrom(p)) a = g.GetComponent(p);
                    else if (a is IConvertible && !p.IsInstanceOfType(a)) a = p.IsEnum ? Enum.Parse(p, a.ToString()) : Convert.ChangeType(a, p);
                    args = new[] { a };
                }
                m.Invoke(owner, args);
                return;
            }
            Debug.Log("missing method " + method + " on " + target.name);
        }
    }

    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistent = new List<PersistentCall>();
        protected void InvokePersistent(params object[] args) { foreach (var c in persistent.ToList()) c.Invoke(args); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void RemoveListener(UnityAction call) => calls -= call;
        public void Invoke() { InvokePersistent(); calls?.Invoke(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void RemoveListener(UnityAction<T0> call) => calls -= call;
        public void Invoke(T0 arg) { InvokePersistent(arg); calls?.Invoke(arg); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Stage.QueueScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Stage.QueueScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Stage.SceneName };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic { public string text = ""; }

    public class Slider : Behaviour
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public float minValue = 0f, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        float _value;
        // Setting the value raises onValueChanged when it changes, as in Unity.
        public float value
        {
            get => _value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
    }

    // onDown and onUp stand for the press and release listeners (an event trigger in Unity).
    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : Graphic { public string text = ""; }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Behaviour
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public TMP_InputValidator inputValidator;
        string _text = "";
        public string text
        {
            get => _text;
            set { string v = value ?? ""; if (v == _text) return; _text = v; onValueChanged.Invoke(v); }
        }

        // Typing into the emptied field: with a validator each character goes through it.
        public void Type(string input)
        {
            // The whole string is set at once, so onValueChanged fires a single time with the
            // final text, where typing in Unity raises it once per character.
            if (inputValidator == null) { text = input; return; }
            string t = ""; int pos = 0;
            foreach (char c in input) inputValidator.Validate(ref t, ref pos, c);
            text = t;
        }
    }

    public class TMP_Dropdown : Behaviour { public int value; }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
