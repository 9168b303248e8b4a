/*
 * Shows timer bars for active buffs, placing each newly started bar into the first free slot among
 * pos.
 */
using UnityEngine;

public class View_buffTimer : MonoBehaviour 
{
	public static View_buffTimer _instance;
	public BuffTimer[] buffBar;
	public Transform[] pos;
	public static View_buffTimer Instance{get{return _instance;}}

	void Awake()
	{
		_instance = this;
	}
	void OnEnable()
	{
		// Moving every bar back under this object empties all slots, so AddBuff can reuse them.
		for(int i = 0;i < buffBar.Length;i++)
		{
			buffBar[i].transform.parent = transform;
            buffBar[i].gameObject.SetActive(false);
		}
	}

	public void AddBuff(PropType p_type)
	{
		// buffBar is indexed by the PropType value, so its order must match the enum. A bar
		// already showing keeps its slot and is only refreshed; if every slot is occupied, a new
		// bar stays parented where it was.
		if( !buffBar[(int)p_type].isActiveAndEnabled )
		{
			for(int i = 0;i < pos.Length;i++)
			{
				if(pos[i].childCount <= 0)
				{
					buffBar[(int)p_type].transform.parent = pos[i];
					buffBar[(int)p_type].transform.localPosition = Vector3.zero;
					break;
				}
			}
		}
        buffBar[(int)p_type].Set();
	}
}
