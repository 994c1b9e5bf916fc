/*
 * Opens a fixed web page when Open_url is called.
 */
using UnityEngine;

public class HyperlinkText : MonoBehaviour
{
    public void Open_url()
    {
        Application.OpenURL("https://creator.example/profile");
    }
}
