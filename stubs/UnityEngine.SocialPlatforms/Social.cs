// Stand-in for UnityEngine.SocialPlatforms, which a script only names in a using directive.
namespace UnityEngine.SocialPlatforms
{
	public static class Social { }
}
