namespace BrataRen.MergeDragons
{
	/// <summary>
	/// The key of a level's fog goals. No group is named yet.
	/// </summary>
	public enum FogGroupID
	{
	}
}
