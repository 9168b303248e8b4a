using UnityEngine;

/// <summary>
/// Pooled wrapper around one particle system; Init must run before Play, or Play dereferences a
/// null system.
/// </summary>
public class Effect : MonoBehaviour
{
    private ParticleSystem _particleSystem;
    public void Init(ParticleSystem particle)
    {
        _particleSystem = particle;
    }

    public void Play()
    {
        gameObject.SetActive(true);
        _particleSystem.Play();
        // Recycles after one main-module duration, so looping or long-lived particles are cut off
        // when it elapses.
        Invoke("Recycle", _particleSystem.main.duration);
    }

    void Recycle()
    {
        EffectManager.Instance.Recycle(this);
        gameObject.SetActive(false);
    }

}
