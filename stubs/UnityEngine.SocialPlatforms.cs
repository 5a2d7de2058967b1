// Stand-in: the namespaces UnityEngine.SocialPlatforms and UnityEngine.SocialPlatforms.GameCenter,
// which Store.cs names and uses nothing of.
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SocialPlatforms.GameCenter { }
