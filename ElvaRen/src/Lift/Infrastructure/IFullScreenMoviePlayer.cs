/*
 * Contract for a full-screen movie player: play a file, stop, and report whether playback is
 * running, finished or skippable.
 */
namespace Lift.Infrastructure {
	public interface IFullScreenMoviePlayer {
		bool IsPlaying { get; }
		bool IsFinished { get; }

		void Play (string file);
		void Stop ();

		bool IsSkippable { get; set; }
	}
}
