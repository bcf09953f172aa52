/// <summary>
/// Names two anchor kinds: top as 0, bottom as 1.
/// </summary>
public enum TargetAnchorType
{
	UI_TOP_TYPE = 0,
	UI_BOTTOM_TYPE = 1,
}
