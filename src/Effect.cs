using UnityEngine;

/// <summary>
/// Pooled wrapper around one particle system; Init takes the system and plays it, so Init must run
/// before Play, or Play dereferences a null system.
/// </summary>
public class Effect : MonoBehaviour
{
    ParticleSystem _particle;
    // Use this for initialization
    public void Init(ParticleSystem p_particle)
    {
        _particle = p_particle;
        Play();
    }

    public void Play()
    {
        gameObject.SetActive(true);
        _particle.Play(true);
        // Recycles after one main-module duration, so looping or long-lived particles are cut off
        // when it elapses. Invoke finds Recycle by name, so renaming that method breaks recycling silently.
        Invoke("Recycle", _particle.main.duration);
    }

    void Recycle()
    {
        _particle.Stop(true);
        EffectManager.Instance.Recycle(this);
        gameObject.SetActive(false);
    }

}
