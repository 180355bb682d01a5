/// <summary>
/// The Global Scope Of The finished leaderboards
/// </summary>	
public enum GameCenterLeaderboardTimeScope
{
	/// <summary>
	/// Narrowest to widest range of scores.
	/// </summary>
	Today,
	Week,
	AllTime
}
