/*
 * A PlayMaker action that, on entering its state, copies an AtlasIcon's atlas, sprite name and
 * color onto the UISprite of a target game object, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ElvaRen.Framework
{
	[ActionCategory("ElvaRen")]
	public class SetUISprite : FsmStateAction
	{
        [RequiredField]
        public FsmObject AtlasSprite;		// an FsmObject variable that references an AtlasIcon

		[CheckForComponent(typeof(UISprite))]
		[RequiredField]
		public FsmGameObject UISprite;


		// Code that runs when entering the state.
		public override void OnEnter()
		{
			if (AtlasSprite.Value == null || UISprite.Value == null)
			{
				Finish();
				return;
			}

            UISprite sprite = UISprite.Value.GetComponent<UISprite>();
            // The as cast gives null for an object of another type, so a mismatched variable
            // leaves the sprite unchanged instead of throwing.
            AtlasIcon atlasSprite = AtlasSprite.Value as AtlasIcon;

			if (sprite != null && atlasSprite != null)
            {
                sprite.atlas = atlasSprite.Atlas;
                sprite.spriteName = atlasSprite.SpriteName;
                sprite.color = atlasSprite.Color;
			}

			Finish();
		}
	}
}
