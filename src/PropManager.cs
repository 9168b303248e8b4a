/*
 * Runs timed pickup effects and the pool of pickup objects in the scene. GetProp records a type in
 * _hasProp, tells View_buffTimer, applies any immediate change to the players and restarts a
 * _propDuration timer by method name through Invoke; the matching End_ method later removes the
 * type and undoes the change. Create spawns a pickup from a Resources prefab or reuses an inactive
 * pooled one, and Recycle returns it to a pool keyed by GameObject name. ClearAllProp recycles
 * every live pickup, cancels the end timers and sends the second player away. Awake must run
 * before Instance is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PropManager : MonoBehaviour
{
	/// <summary>
	/// Raised when an EnemyBodyx2 pickup starts and again when it ends; in both cases _hasProp is
	/// already updated, so handlers can call ContainProp(PropType.EnemyBodyx2) to tell which.
	/// </summary>
	public Action event_prop_direnBianDa;

	private List<Prop> _propCache = new List<Prop>();

	/// <summary>
	/// Prop types currently in effect; GetProp keeps each type at most once, and the matching End_
	/// method or PropClear removes it.
	/// </summary>
	private List<PropType> _hasProp = new List<PropType>();

	/// <summary>
	/// Seconds each pickup lasts; every timer in GetProp restarts from this value rather than
	/// adding to the time that remains.
	/// </summary>
	private float _propDuration = 10f;

	private int orderInLayer = 100;

	private string _propPath = "Prop/";

	/// <summary>
	/// Inactive props keyed by GameObject name, which Create sets to the prefab name, so Recycle
	/// files them under the same key Create looks up.
	/// </summary>
	private Dictionary<string, List<Prop>> _propPool = new Dictionary<string, List<Prop>>();

	private static PropManager _instance;

	/// <summary>
	/// Counts box pickups spawned since the last ClearAllProp; Create allows only one box until it
	/// is reset.
	/// </summary>
	private int _propBoxCount;

	/// <summary>
	/// Set to 1 for the first half of a ShotSpeed_FanBei pickup and back to 0 at the midpoint, each
	/// change followed by RefreshShotSpeed on the players.
	/// </summary>
	public int fanBei_count_shotSpeed;

	private GameObject _tempPropObject;

	private Prop _tempProp;

	public static PropManager Instance => _instance;

	private void Awake()
	{
		_instance = this;
	}

	public void ClearAllProp()
	{
		_propBoxCount = 0;
		// Walks backwards because Recycle removes a prop from _propCache, which would shift later
		// indices in a forward loop.
		for (int i = _propCache.Count - 1; i >= 0; i--)
		{
			_propCache[i].Recycle();
		}
		PropClear();
		ClearPlayer2();
	}

	public void ClearPlayer2()
	{
		if (PlayerManager.Instance && PlayerManager.Instance.player_2)
		{
			PlayerManager.Instance.player_2.uiAnimation.SetAnimation(PlayerUIAnimationType.init);
			// Gives the init animation 3 seconds before the second player is handed back to
			// PlayerManager.
			Invoke("RecylePlayer2", 3f);
		}
	}

	public bool ContainProp(PropType p_type)
	{
		return _hasProp.Contains(p_type);
	}

	public void PropClear()
	{
		_hasProp.Clear();
		// Cancelling the pending End_ callbacks keeps a timer from an earlier pickup from firing
		// after the reset; player visuals are not refreshed here.
		if (IsInvoking("End_HuoLi_QiangHua"))
		{
			CancelInvoke("End_HuoLi_QiangHua");
		}
		if (IsInvoking("End_ShotSpeed_FanBei"))
		{
			CancelInvoke("End_ShotSpeed_FanBei");
		}
		if (IsInvoking("End_EnemySpeed_XueRuo"))
		{
			CancelInvoke("End_EnemySpeed_XueRuo");
		}
		if (IsInvoking("End_ZhaoHuanDuiYou"))
		{
			CancelInvoke("End_ZhaoHuanDuiYou");
		}
		if (IsInvoking("End_DianShiChengJin"))
		{
			CancelInvoke("End_DianShiChengJin");
		}
		if (IsInvoking("End_DongLiSuoJian"))
		{
			CancelInvoke("End_DongLiSuoJian");
		}
		if (IsInvoking("End_DiRenJiaSu"))
		{
			CancelInvoke("End_DiRenJiaSu");
		}
		if (IsInvoking("End_EnemyBodyx2"))
		{
			CancelInvoke("End_EnemyBodyx2");
		}
		fanBei_count_shotSpeed = 0;
	}

	public void GetProp(PropType p_type)
	{
		// A repeat pickup keeps one entry and only restarts the timer below, e.g. pickups at 0 s
		// and 7 s expire at 17 s.
		if (!_hasProp.Contains(p_type))
		{
			_hasProp.Add(p_type);
		}
		View_buffTimer.Instance.AddBuff(p_type);
		switch (p_type)
		{
		case PropType.HuoLi_QiangHua:
			PlayerManager.Instance.player.RefreshBulletColor();
			if (PlayerManager.Instance.player_2 != null)
			{
				PlayerManager.Instance.player_2.RefreshBulletColor();
			}
			if (IsInvoking("End_HuoLi_QiangHua"))
			{
				CancelInvoke("End_HuoLi_QiangHua");
			}
			Invoke("End_HuoLi_QiangHua", _propDuration);
			break;
		case PropType.ShotSpeed_FanBei:
			// With the 10 s duration the counter is 1 for 5 s, Refresh_ShotSpeed_FanBei then
			// zeroes it, and End_ShotSpeed_FanBei drops the type at 10 s.
			fanBei_count_shotSpeed = 1;
			PlayerManager.Instance.player.RefreshShotSpeed();
			if (PlayerManager.Instance.player_2 != null)
			{
				PlayerManager.Instance.player_2.RefreshShotSpeed();
			}
			if (IsInvoking("End_ShotSpeed_FanBei"))
			{
				CancelInvoke("End_ShotSpeed_FanBei");
			}
			if (IsInvoking("Refresh_ShotSpeed_FanBei"))
			{
				CancelInvoke("Refresh_ShotSpeed_FanBei");
			}
			Invoke("End_ShotSpeed_FanBei", _propDuration);
			Invoke("Refresh_ShotSpeed_FanBei", _propDuration * 0.5f);
			break;
		case PropType.EnemySpeed_XueRuo:
			if (IsInvoking("End_EnemySpeed_XueRuo"))
			{
				CancelInvoke("End_EnemySpeed_XueRuo");
			}
			Invoke("End_EnemySpeed_XueRuo", _propDuration);
			break;
		case PropType.ZhaoHuanDuiYou:
			// Three cases: a running timer means the second player is already present, so only the
			// timer restarts; a second player still present after expiry is kept by cancelling its
			// pending removal and stopping its tweens; otherwise a new one is created.
			if (IsInvoking("End_ZhaoHuanDuiYou"))
			{
				CancelInvoke("End_ZhaoHuanDuiYou");
			}
			else if (PlayerManager.Instance.player_2 != null)
			{
				if (IsInvoking("RecylePlayer2"))
				{
					CancelInvoke("RecylePlayer2");
				}
				iTween.Stop(PlayerManager.Instance.player_2.gameObject);
			}
			else
			{
				PlayerManager.Instance.Create(PlayerType.Player2, PlayerUIAnimation.POSITION_PLAYER_INIT);
			}
			Invoke("End_ZhaoHuanDuiYou", _propDuration);
			break;
		case PropType.DianShiChengJin:
			PlayerManager.Instance.player.RefreshBulletColor();
			if (PlayerManager.Instance.player_2 != null)
			{
				PlayerManager.Instance.player_2.RefreshBulletColor();
			}
			if (IsInvoking("End_DianShiChengJin"))
			{
				CancelInvoke("End_DianShiChengJin");
			}
			Invoke("End_DianShiChengJin", _propDuration);
			break;
		case PropType.DongLiSuoJian:
			if (IsInvoking("End_DongLiSuoJian"))
			{
				CancelInvoke("End_DongLiSuoJian");
			}
			Invoke("End_DongLiSuoJian", _propDuration);
			break;
		case PropType.DiRenJiaSu:
			if (IsInvoking("End_DiRenJiaSu"))
			{
				CancelInvoke("End_DiRenJiaSu");
			}
			Invoke("End_DiRenJiaSu", _propDuration);
			break;
		case PropType.EnemyBodyx2:
			// Raised after _hasProp already contains the type.
			if (event_prop_direnBianDa != null)
			{
				event_prop_direnBianDa();
			}
			if (IsInvoking("End_EnemyBodyx2"))
			{
				CancelInvoke("End_EnemyBodyx2");
			}
			Invoke("End_EnemyBodyx2", _propDuration);
			break;
		}
	}

	private void End_HuoLi_QiangHua()
	{
		_hasProp.Remove(PropType.HuoLi_QiangHua);
		PlayerManager.Instance.player.RefreshBulletColor();
		if (PlayerManager.Instance.player_2 != null)
		{
			PlayerManager.Instance.player_2.RefreshBulletColor();
		}
	}

	/// <summary>
	/// Midpoint callback: zeroes the counter while the type stays in _hasProp until
	/// End_ShotSpeed_FanBei runs.
	/// </summary>
	private void Refresh_ShotSpeed_FanBei()
	{
		fanBei_count_shotSpeed = 0;
		PlayerManager.Instance.player.RefreshShotSpeed();
		if (PlayerManager.Instance.player_2 != null)
		{
			PlayerManager.Instance.player_2.RefreshShotSpeed();
		}
	}

	private void End_ShotSpeed_FanBei()
	{
		_hasProp.Remove(PropType.ShotSpeed_FanBei);
		PlayerManager.Instance.player.RefreshShotSpeed();
		if (PlayerManager.Instance.player_2 != null)
		{
			PlayerManager.Instance.player_2.RefreshShotSpeed();
		}
	}

	private void End_EnemySpeed_XueRuo()
	{
		_hasProp.Remove(PropType.EnemySpeed_XueRuo);
	}

	private void RecylePlayer2()
	{
		// The Unity object test also treats a destroyed player_2 as absent; clearing the reference
		// makes GetProp create a fresh one next time.
		if (PlayerManager.Instance && PlayerManager.Instance.player_2)
		{
			PlayerManager.Instance.Recycle(PlayerManager.Instance.player_2);
			PlayerManager.Instance.player_2 = null;
		}
	}

	private void End_ZhaoHuanDuiYou()
	{
		if (_hasProp.Contains(PropType.ZhaoHuanDuiYou))
		{
			_hasProp.Remove(PropType.ZhaoHuanDuiYou);
		}
		// Starts the same 3-second exit as ClearPlayer2; a new ZhaoHuanDuiYou pickup inside that
		// window cancels RecylePlayer2 and keeps the second player.
		if (PlayerManager.Instance && PlayerManager.Instance.player_2)
		{
			PlayerManager.Instance.player_2.uiAnimation.SetAnimation(PlayerUIAnimationType.init);
			Invoke("RecylePlayer2", 3f);
		}
	}

	private void End_DianShiChengJin()
	{
		_hasProp.Remove(PropType.DianShiChengJin);
		PlayerManager.Instance.player.RefreshBulletColor();
		if (PlayerManager.Instance.player_2 != null)
		{
			PlayerManager.Instance.player_2.RefreshBulletColor();
		}
	}

	private void End_DongLiSuoJian()
	{
		_hasProp.Remove(PropType.DongLiSuoJian);
	}

	private void End_DiRenJiaSu()
	{
		_hasProp.Remove(PropType.DiRenJiaSu);
	}

	private void End_EnemyBodyx2()
	{
		_hasProp.Remove(PropType.EnemyBodyx2);
		// Raised after removal, so ContainProp now returns false for this type.
		if (event_prop_direnBianDa != null)
		{
			event_prop_direnBianDa();
		}
	}

	/// <summary>
	/// Maps the type to a prefab name, then either instantiates it from Resources or reuses an
	/// inactive pooled copy; a new prop gets the Prop component, sorting order and parent, while a
	/// pooled one keeps them.
	/// </summary>
	public void Create(PropType p_type, Vector3 p_pos)
	{
		string propName = string.Empty;
		switch (p_type)
		{
		case PropType.HuoLi_QiangHua:
			propName = "Prop001";
			break;
		case PropType.ShotSpeed_FanBei:
			propName = "Prop002";
			break;
		case PropType.EnemySpeed_XueRuo:
			propName = "Prop003";
			break;
		case PropType.ZhaoHuanDuiYou:
			propName = "Prop004";
			break;
		case PropType.DianShiChengJin:
			propName = "Prop005";
			break;
		case PropType.DongLiSuoJian:
			propName = "Prop006";
			break;
		case PropType.DiRenJiaSu:
			propName = "Prop007";
			break;
		case PropType.EnemyBodyx2:
			propName = "Prop008";
			break;
		case PropType.Box:
			// A box spawns only when LevelManager.Instance.get_box_count is 0 or less and no box
			// from this manager has spawned since the last ClearAllProp.
			if (LevelManager.Instance.get_box_count > 0 || _propBoxCount > 0)
			{
				return;
			}
			_propBoxCount++;
			propName = "PropBox";
			break;
		}
		// Instantiates when no pool list exists for the name or the list is empty.
		if (!_propPool.ContainsKey(propName) || _propPool[propName].Count <= 0)
		{
			_tempPropObject = Instantiate(Resources.Load(_propPath + propName)) as GameObject;
			_tempPropObject.GetComponentInChildren<SpriteRenderer>().sortingOrder = orderInLayer;
			_tempPropObject.name = propName;
			_tempPropObject.transform.position = p_pos;
			// Setting transform.parent keeps the world position just assigned.
			_tempPropObject.transform.parent = transform;
			_tempProp = _tempPropObject.AddComponent<Prop>();
			_tempProp.type = p_type;
			_tempProp.Play();
			_propCache.Add(_tempProp);
			_tempProp = null;
			_tempPropObject = null;
		}
		else
		{
			// Takes the first inactive entry and removes it from the pool; if every entry is
			// active, nothing is spawned.
			for (int i = 0; i < _propPool[propName].Count; i++)
			{
				if (_propPool[propName][i].gameObject.activeSelf)
				{
					continue;
				}
				_tempProp = _propPool[propName][i];
				_propPool[propName].RemoveAt(i);
				_tempProp.transform.position = p_pos;
				_tempProp.gameObject.SetActive(true);
				_propCache.Add(_tempProp);
				_tempProp.Play();
				_tempProp = null;
				break;
			}
		}
	}

	/// <summary>
	/// Deactivates the prop, files it under its GameObject name for Create to reuse, and drops it
	/// from the live list that ClearAllProp walks.
	/// </summary>
	public void Recycle(Prop p_prop)
	{
		p_prop.gameObject.SetActive(false);
		if (!_propPool.ContainsKey(p_prop.name))
		{
			_propPool.Add(p_prop.name, new List<Prop>());
		}
		_propPool[p_prop.name].Add(p_prop);
		_propCache.Remove(p_prop);
	}
}
