/*
 * Scroller cell for one entry, showing its stars, its icon, a new tag, and a toggle that is on
 * when the entry is the selected one. A click clears the entry's new mark and passes dataIndex to
 * the callback given in SetData.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class WuQiCellView : EnhancedScrollerCellView
{
    private System.Action<int> _event_click;
    public Toggle_Self toggle;
    public WuQiIcon icon;
    public GameObject newTag;
    public GameObject[] stars;
    private bool _onCache;
    private int _dataIndex_cache;
    void Start()
    {
        toggle.toggleClickEvent.AddListener(onClick);
    }

    void onClick()
    {
        if(GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Contains(_dataIndex_cache))
        {
            newTag.SetActive(false);
            GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Remove(_dataIndex_cache);
        }
        if (_event_click != null) _event_click(dataIndex);
    }
    public void SetData(int p_dataIndex, ToggleGroup p_group, FuWuQiProperty p_data, System.Action<int> p_event)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // One star is lit for each element of hasProperty, so 5 stars with 3 properties leave
            // the last 2 hidden.
            stars[i].SetActive(i < p_data.hasProperty.Length);
        }

        _dataIndex_cache = p_dataIndex;

        toggle.isOn = GameDataManager.Instance.gameData.FUWUQI_ID == p_dataIndex;
        toggle.group = p_group;
        icon.SetIcon((WuQiType)p_data.PROPERTY_TYPE);
        newTag.SetActive(GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Contains(p_dataIndex));
        _event_click = p_event;
    }
}
