/*
 * A list entry that shows its data item's text and logs the item when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using LScrollView;


public class ItemRender : DynamicInfinityItem
{

    public Text m_TxtName;

    public Button m_Btn;

    // Use this for initialization
    void Start()
    {
        m_Btn.onClick.AddListener(() =>
        {
            MonoBehaviour.print("Click " + mData);
        });
    }

    protected override void OnRenderer()
    {
        base.OnRenderer();
        // Refreshes the label each time the list renders this entry with new data.
        m_TxtName.text = mData.ToString();

    }

}
