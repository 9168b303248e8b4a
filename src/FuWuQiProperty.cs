/*
 * Serializable equipment record holding a type, several level fields and an attribute array. For
 * type WQT007, the constructor fills the first ATT_null slot of the array with a colour the array
 * lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class FuWuQiProperty //服务器装备
{
    /// <summary>
    /// 装备类型
    /// </summary>
    public int PROPERTY_TYPE;

    /// <summary>
    /// 等级
    /// </summary>
    public int PROPERTY_ATK_LV = 1;
    /// <summary>
    /// 强化等级
    /// </summary>
    public int PROPERTY_STRENGTH_LV = 1;
    /// <summary>
    /// 沉默时间(降低)
    /// </summary>
    public int PROPERTY_COST_LV = 1;
    /// <summary>
    /// 暴击系数(增幅)
    /// </summary>
    public int PROPERTY_EARNINGS_LV = 1;

    /// <summary>
    /// 装备属性 装备属性[0]、(A红[1]、B蓝[2]、C黄[3])、 (强化等级)[4]、(沉默时间)[5]、(暴击系数)[6]
    /// </summary>
    public int[] hasProperty;

    /// <summary>
    /// 卖出售卖价格
    /// </summary>
    public string PROPERTY_SELL_PRICE = "500";

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to rebuild the weapon entries stored in
    /// GameData.
    /// </summary>
    public FuWuQiProperty()//防止服务器存档报错
    {
    }

    public FuWuQiProperty(int p_type, int[] p_hasProperty)//方法重载 
    {
        if (p_type == (int)WU_QI_TYPE.WQT007)
        {
            List<int> type = new List<int>(p_hasProperty);

            var index = type.IndexOf((int)W_ATT.ATT_null);

            if (index >= 0)
            {
                var colors = new int[] { (int)W_ATT.ATT_Red, (int)W_ATT.ATT_Bul, (int)W_ATT.ATT_Yel };

                // type is a copy taken before the loop, so each colour missing from the input
                // overwrites the same slot and the last one wins. With red present, for example,
                // the slot becomes blue and then yellow.
                foreach (var value in colors)
                {
                    if (!type.Contains(value))
                    {
                        p_hasProperty[index] = value;
                    }
                }
            }
        }

        PROPERTY_TYPE = p_type;
        // Stores the caller's own array, including the in-place change made above.
        hasProperty = p_hasProperty;

    }
}
