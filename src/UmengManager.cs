/*
 * Persistent singleton across scene loads that exposes level start, finish and failure hooks;
 * their bodies are empty, so calls have no effect.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour
{
    static public UmengManager Instance;
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        Instance = this;
    }

    public void StartLevel(int p_level)
    {
    }
    public void FinishLevel(int p_level)
    {
    }
    public void FailLevel(int p_level)
    {
    }
}
