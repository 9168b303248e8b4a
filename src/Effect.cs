using UnityEngine;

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
        _particle.Play(true);
        // Invoke finds Recycle by name, so renaming that method breaks recycling silently.
        Invoke("Recycle", _particle.duration);
    }

    void Recycle()
    {
        _particle.Stop(true);
        EffectManager.Instance.Recycle(this);
    }
}
