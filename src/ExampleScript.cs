/*
 * Exposes an InputField and a Text for the inspector, plus public parameterless methods that UI
 * events can target; none of the method bodies contains statements.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleScript : MonoBehaviour
{
    public InputField sceneId;
    public Text logField;

    void Awake()
    {
    }

    public void Log(string message)
    {

    }

    public void PreloadAd()
    {
    }

    public void LastScene()
    {
    }

    public void NextScene()
    {
    }

    public void ShowAd()
    {
    }

    public void ShowTestView()
    {
    }

    public void CloseBanner()
    {
    }
}
