/*
 * Plain holder for attack and shot-speed values and their prices, all kept as strings and set
 * together by the constructor.
 */
using UnityEngine;

public class ConfigFuWuQi //get config item
{
    public string price_shotSpeed;
    public string price_atk;
    public string shotSpeed;
    public string atk;
    public ConfigFuWuQi(string p_shotSpeed, string p_atk, string p_price_shotSpeed, string p_price_atk)
    {
        shotSpeed = p_shotSpeed;
        atk = p_atk;
        price_shotSpeed = p_price_shotSpeed;
        price_atk = p_price_atk;
    }
}
