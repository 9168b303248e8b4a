/*
 * Shows one of three child buttons, free, price or max, chosen by the index given to Set, and
 * finds them lazily on first use. SetCallback attaches callbacks to all three buttons' onClick.
 * The free button's Button component is disabled, so a click opens a reward video instead. Only
 * when the video finishes is the missing gold credited and onClick invoked by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using BigNumber;

public class Button_upgrade : MonoBehaviour
{
    List<GameObject> _btPool = new List<GameObject>();
    Text _price;
    Text _freePrice;
    BigInteger _free_gold_count = 0;

    void Init()
    {
        _btPool.Add(transform.Find("Button_free").gameObject);
        _btPool.Add(transform.Find("Button_price").gameObject);
        _btPool.Add(transform.Find("Button_max").gameObject);
        _price = _btPool[1].transform.Find("Text_count").GetComponent<Text>();
        _freePrice = _btPool[0].transform.Find("Text_count").GetComponent<Text>();
		 _btPool[0]. GetComponent<Button>().enabled = false;
        UGUIEventListener.Get(_btPool[0]).onPointerClick = ClickFreeUpgrade;
    }

    private void ADfinishCallback()
    {
        // Gold is credited before the callbacks run, so a callback that reads or spends gold sees
        // the price already added; e.g. 200 held with a price of 500 becomes 700 first.
        GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + _free_gold_count).ToString(); ;
        _btPool[0].GetComponent<Button>().onClick.Invoke();
    }

    private void ClickFreeUpgrade(PointerEventData p_data)
    {
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_upgrade, ADfinishCallback);
    }

    public void Set(int p_type, BigInteger p_price = null)
    {
        if (_price == null)
            Init();

        _price.text = God.Instance.BigIntToString(p_price);
        _freePrice.text = God.Instance.BigIntToString(p_price);
        

        // Short on gold switches to the free button and remembers the price as the reward amount;
        // a button at its last level keeps the max button.
        if (p_type != 2 && new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) < p_price)
        {
            _free_gold_count = p_price;
            p_type = 0;
            _price.color = Color.red;

        }
        else
        {
            _price.color = Color.white;
        }

        // Indices 0, 1 and 2 match free, price and max in the order Init added them.
        for (int i = 0; i < _btPool.Count; i++)
        {
            _btPool[i].SetActive(i == p_type);
        }

    }

    public void SetCallback(UnityAction p_callback)
    {
        if (_price == null)
            Init();

        for (int i = 0; i < _btPool.Count; i++)
        {
            _btPool[i].GetComponent<Button>().onClick.AddListener(p_callback);
        }
    }
}
