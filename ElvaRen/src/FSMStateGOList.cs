/*
 * Sets every GameObject in goList active or inactive together. A null list is skipped.
 */
using System;
using UnityEngine;

[Serializable]
public class FSMStateGOList : FSMState
{
    public FSMStateGOList()
    {
    }

    protected internal FSMStateGOList(System.UIntPtr dummy) : base(dummy)
    {
    }

    public GameObject[] goList;

    public void ToggleListActive(bool active)
    {
        if (goList == null) return;
        for (int i = 0; i < goList.Length; i++)
        {
            goList[i].SetActive(active);
        }
    }

}
