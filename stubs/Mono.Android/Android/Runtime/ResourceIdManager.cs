// Stand-in for Mono.Android's ResourceIdManager (no Android here): the app's resource ids are final as built.
namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}
}
