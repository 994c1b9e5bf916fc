// Stand-in for the Unity player: prints the active UI, one object a line, with its text or control.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Screen
    {
        public static void Print()
        {
            Stage.Print("screen " + Stage.SceneName);
            foreach (var root in Stage.Roots) Print(root.transform, 1);
        }

        static void Print(Transform t, int depth)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy) return;
            if (t is RectTransform)
            {
                string what = "";
                if (go.GetComponent<Text>() is Text x) what += ": " + x.text.Replace("\n", " / ");
                if (go.GetComponent<TMP_Text>() is TMP_Text m) what += ": " + m.text.Replace("\n", " / ");
                if (go.GetComponent<Button>() != null) what += " [button]";
                if (go.GetComponent<Slider>() is Slider s) what += " [slider " + s.value.ToString("0.00") + "]";
                if (go.GetComponent<TMP_InputField>() is TMP_InputField f) what += " [input '" + f.text + "']";
                Stage.Print(new string(' ', depth * 2) + go.name + what);
            }
            // A child of a non-UI object is printed at its parent's depth, because that parent
            // prints no line of its own.
            foreach (Transform c in t) Print(c, t is RectTransform ? depth + 1 : depth);
        }
    }
}
