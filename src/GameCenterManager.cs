/*
 * Lazily created process-wide singleton whose only member is GetInstance.
 */
using UnityEngine;

/// <summary>
/// 游戏中心管理器 全局 单例
/// </summary>
public class GameCenterManager
{

    private static GameCenterManager instance;
    private static object _lock = new object();

    /// <summary>  
    /// 构造函数  
    /// </summary>  
    private GameCenterManager()
    {
    }
    /// <summary>  
    /// 得到实例  
    /// </summary>  
    /// <returns></returns>  
    public static GameCenterManager GetInstance()
    {
        // The outer check skips locking once the instance exists; the inner check stops two
        // threads that both saw null from each creating an instance.
        if (instance == null)
        {
            lock (_lock)
            {
                if (instance == null)
                {
                    instance = new GameCenterManager();
                }
            }
        }
        return instance;
    }
}
