/*
 * Keeps a reusable pool of item panels, instantiated from a prefab under a table, for listing shop
 * items. Awake creates 20 hidden panels up front. AddItemPanel hands out panels in list order and
 * grows the pool when every panel is in use; it passes the item and this handler's GameObject to
 * the panel's PlayMaker FSM. RemoveAllItemPanels hides and clears the shown panels and resets the
 * counter, so the next listing starts again from the first panel. The serialization hooks write
 * the prefab and table references and read them back in the same order.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;

using ElvaRen.Tentacles2Touch;
using ElvaRen.Tentacles2Touch.UI;

namespace ElvaRen.Tentacles2Touch.UI {
    public class ShopItemHandler : MonoBehaviour, IUnitySerializable {

        #region fields (4) 

        [SerializeField]
        protected Transform itemPanelPrefab;
        [SerializeField]
        protected UITable itemTable;
        List<Transform> itemPanels = new List<Transform>(20);
        /// <summary>
        /// Index of the next panel AddItemPanel hands out; panels before it count as taken.
        /// </summary>
        int activePanels;

        #endregion methods 

        void Awake() {
            for (int i = 0; i < 20; i++) {
                CreatePanel();
            }
        }

        void CreatePanel() {
            
            // Setting parent keeps the world transform, so the local position and scale are reset
            // afterwards to sit cleanly in the table.
            Transform go = Instantiate(itemPanelPrefab) as Transform;
            go.parent = itemTable.transform;
            go.parent = itemTable.transform;
            go.localPosition = Vector3.zero;
            go.localScale = Vector3.one;
            go.gameObject.SetActive(false);
            itemPanels.Add(go.transform);
        }

        public void AddItemPanel(ItemType item) {
            // Example: after Awake the count is 20, so adds 1 to 20 use indices 0 to 19, and the
            // 21st add finds 20 == 20 and creates index 20.
            if (itemPanels.Count == activePanels) {
                CreatePanel();
            }

            Transform np = itemPanels[activePanels];
            activePanels++;
            // The prefab must carry a PlayMakerFSM with the "ItemType" and "ShopItemHandler"
            // variables and a HighlightUIElement component.
            np.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmObject("ItemType").Value = item;
            np.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("ShopItemHandler").Value = gameObject;
            np.GetComponent<HighlightUIElement>().UpdateHighlightReference(item);
            // The panel is set up while inactive and is shown only after that.
            np.gameObject.SetActive(true);
        }

        public void RemoveAllItemPanels() {
            foreach (Transform panel in itemPanels) {
                // Hidden panels are skipped because they either were never handed out or were
                // already cleared.
                if (panel.gameObject.activeSelf) {
                    panel.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmObject("ItemType").Value = null;
                    panel.gameObject.SetActive(false);
                }
            }
            activePanels = 0;
        }

        /// <summary>
        /// Only this panel is hidden and cleared; activePanels is left as it is, so the next add
        /// still takes the index after the last one handed out.
        /// </summary>
        public void RemoveItemPanel(GameObject panel) {
            panel.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmObject("ItemType").Value = null;
            panel.SetActive(false);
        }

        #region Serialization (3) 

        public override void Unity_Serialize() {
           
            SerializedStateWriter.Instance.WriteUnityEngineObject(itemPanelPrefab); 
            SerializedStateWriter.Instance.WriteUnityEngineObject(itemTable); 
        }

        public override void Unity_Deserialize() {
            
			// Reads happen in the same order as Unity_Serialize writes them.
			itemPanelPrefab	= SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
			itemTable	= SerializedStateReader.Instance.ReadUnityEngineObject() as UITable;
        }

        public override void Unity_RemapPPtrs()
        {
            // Unset references are left null instead of being remapped.
            if(itemPanelPrefab != null)
                itemPanelPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(itemPanelPrefab) as Transform;
            if(itemTable != null)
                itemTable = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(itemTable) as UITable;

        }
        #endregion

    } // class ShopItemHandler 
} // namespace 
