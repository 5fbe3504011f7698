/*
 * When the panel on this object finishes closing, resets the vanity item handler to the equipped
 * items, and skips that step if no handler instance exists.
 */
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(AnimatedPanel))]
 public class ResetVanityItems : MonoBehaviour {

    [SerializeField]
    protected AnimatedPanel _animatedPanel;

    private void Start() {
        if(_animatedPanel == null) {
            _animatedPanel = GetComponent<AnimatedPanel>();
        }
        _animatedPanel.CloseEndEvent += OnClose;
    }

    private void OnClose() {
        if(ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler.Instance != null) {
            ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler.Instance.ResetToEquippedItems();
        }
    }
}
