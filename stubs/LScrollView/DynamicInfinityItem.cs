// Stand-in for the LScrollView library's list item: the list sets its data and it renders.
using UnityEngine;

namespace LScrollView
{
    public class DynamicInfinityItem : MonoBehaviour
    {
        public object mData;

        public void SetData(object p_data)
        {
            mData = p_data;
            OnRenderer();
        }

        protected virtual void OnRenderer() { }
    }
}
