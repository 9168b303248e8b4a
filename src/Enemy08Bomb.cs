using UnityEngine;

/// <summary>
/// Enemy08的子弹,使用其他prefab所以单独写
/// </summary>
public class Enemy08Bomb : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
