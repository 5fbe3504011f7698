/*
 * Marks its condition as met when OnSectionEnter is invoked.
 */
using UnityEngine;
using Messages = ElvaRen.Messages.Tentacles2Touch;

public class OnSectionEnterCondition : BaseCondition {
    public OnSectionEnterCondition()
    {
    }

    protected internal OnSectionEnterCondition(System.UIntPtr dummy) : base(dummy)
    {
    }


    void OnSectionEnter() {
		SetConditionStatus(true);
	}
}
