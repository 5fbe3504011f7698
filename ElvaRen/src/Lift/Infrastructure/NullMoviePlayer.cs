/*
 * Movie player that plays nothing: Play and Stop do nothing, it reports finished and never
 * playing, and stays skippable whatever value is assigned.
 */
namespace Lift.Infrastructure
{
	public class NullMoviePlayer : global::Lift.Infrastructure.IFullScreenMoviePlayer
	{
		public NullMoviePlayer ()
		{
		}

		public bool IsPlaying { get { return false; }}
		public bool IsFinished { get { return true; }}

		public void Play (string file)
		{
		}

		public void Stop ()
		{
		}

		public bool IsSkippable { get { return true;} set{} }
	}
}
