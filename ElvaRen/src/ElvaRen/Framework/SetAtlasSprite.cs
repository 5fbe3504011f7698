using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// Sets the sprite of a UISprite to the AtlasIcon
    /// </summary>
    [ActionCategory("ElvaRen")]
    public class SetAtlasSprite : FsmStateAction
    {
        /// <summary>
        /// Atlas sprite that should be set on the UISprite
        /// </summary>
        [ObjectType(typeof(AtlasIcon))]
        [RequiredField]
        public FsmObject AtlasSprite;

        /// <summary>
        /// UI Sprite that has the sprite that will change
        /// </summary>
        [RequiredField]
        [CheckForComponent(typeof(UISprite))]
        public FsmGameObject UISprite;

        /// <summary>
        /// On enter, set the sprite to the UISprite
        /// </summary>
        public override void OnEnter()
        {
            // A null AtlasSprite clears the sprite name rather than leaving the old icon.
            if (AtlasSprite.Value == null)
            {
                if (UISprite.Value != null)
                {
                    UISprite sprite = UISprite.Value.GetComponent<UISprite>();
                    if (sprite != null)
                    {
                        sprite.spriteName = null;
                    }
                }
            } else
            {
                // Unlike the clearing branch, this assumes the UISprite GameObject is set.
                UISprite uiSprite = UISprite.Value.GetComponent<UISprite>();
                AtlasIcon atlasIcon = AtlasSprite.Value as AtlasIcon;
                // The object is silently skipped unless it really is an AtlasIcon.
                if (uiSprite != null && atlasIcon != null)
                {
                    atlasIcon.SetOnSprite(uiSprite);
                }
            }
            
            Finish();
        }
    }
}
