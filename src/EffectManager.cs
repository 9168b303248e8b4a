/*
 * Pools particle effects by name: Play reuses a waiting Effect, or else loads the prefab under
 * "Effect/" from Resources, parents it here and attaches an Effect. Recycle returns an Effect to
 * the list for its name. Instance is set in Awake, so it is null before then.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    private string _effectPath = "Effect/";
    private Dictionary<string, List<Effect>> _effectPool = new Dictionary<string, List<Effect>>();

    private static EffectManager _instance;

    public static EffectManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private GameObject _tempEffectObject;
    private Effect _tempEffect;

    void Awake()
    {
        _instance = this;
    }

    public void Play(string p_fileName, Vector3 p_pos)
    {
        // A new instance is created and played by Init; a recycled one is played again below.
        if (!_effectPool.ContainsKey(p_fileName) || _effectPool[p_fileName].Count <= 0)
        {
            _tempEffectObject = Instantiate(Resources.Load(_effectPath + p_fileName)) as GameObject;
            // Recycle files effects under the object's name, so naming it after the file makes it
            // land under the same key Play looks up.
            _tempEffectObject.name = p_fileName;
            _tempEffectObject.transform.position = p_pos;
            _tempEffectObject.transform.parent = transform;
            _tempEffect = _tempEffectObject.AddComponent<Effect>();
            _tempEffect.Init(_tempEffect.GetComponent<ParticleSystem>());

            _tempEffect = null;
            _tempEffectObject = null;
            return;
        }
        // The oldest returned effect is reused first, so the list works as a queue.
        _tempEffect = _effectPool[p_fileName][0];
        _effectPool[p_fileName].RemoveAt(0);
        _tempEffect.transform.position = p_pos;
        _tempEffect.Play();
        _tempEffect = null;
    }

    public void Recycle(Effect p_effect)
    {
        // The first recycle of a name creates its list.
        if(!_effectPool.ContainsKey(p_effect.name))
        {
            _effectPool.Add(p_effect.name, new List<Effect>());
        }
        _effectPool[p_effect.name].Add(p_effect);
    }

}
