// Stand-in for the AdMob plugin's banner placements.
public enum AdMobAdPlacement
{
	TOP,
	BOTTOM
}
