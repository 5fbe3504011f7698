/*
 * Message structs for display changes; only AspectRatioChanged carries data, the new ratio, while
 * the focus and resolution messages signal by type alone.
 */
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct GraphicsMessages
	{
		public struct AspectRatioChanged : Message
		{
			public float NewAspectRatio;
			
			public AspectRatioChanged(float newAspectRatio)
			{
				NewAspectRatio = newAspectRatio;
			}
		}
		public struct FocusGained : Message
		{
		}
		public struct FocusLost : Message
		{
		}
		public struct ResolutionChanged : Message
		{
		}
	}
}
