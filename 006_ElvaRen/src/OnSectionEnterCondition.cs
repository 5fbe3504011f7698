using UnityEngine;
using ElvaRen.Tentacles2Touch.Story;
using Messages = ElvaRen.Messages.Tentacles2Touch;

public class OnSectionEnterCondition : BaseCondition {

    /// <summary>
    /// Marks the condition as met whenever a section entry is received.
    /// </summary>
    void OnSectionEnter() {
		SetConditionStatus(true);
	}
}
