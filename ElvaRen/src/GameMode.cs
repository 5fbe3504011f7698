/// <summary>
/// The two ways to play. Campaign climbs the sprint tiers; EndlessRunner replays one tier for
/// score. Older callers name the same two modes Single, Story and Sprint (campaign) and Endless.
/// </summary>
public enum GameMode
{
	Campaign,
	EndlessRunner,
	Single = Campaign,
	Story = Campaign,
	Sprint = Campaign,
	Endless = EndlessRunner
}
