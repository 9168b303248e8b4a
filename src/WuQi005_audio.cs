using UnityEngine;

public class WuQi005_audio : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
    /// <summary>
    /// Runs whenever the object is disabled, so pooling or deactivating the projectile plays the
    /// sound and the explosion effect too.
    /// </summary>
    private void OnDisable() {
        AudioManager.Instance.Play("Sound_Novafire1");
        AudioManager.Instance.Play("Sound_Novafire1");
        AudioManager.Instance.Play("Sound_Novafire1");
        EffectManager.Instance.Play("WuQi005Bomb", transform.position + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(0f, 0.4f), 0f));
    }
    // Update is called once per frame
    void Update () {
		
	}
}
