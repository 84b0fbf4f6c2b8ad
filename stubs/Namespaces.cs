// Stand-in: namespaces of outside SDKs that the project imports but takes no types from.
namespace Facebook.Unity { }
namespace Facebook.Unity.Canvas { }
namespace UnityEngine.SocialPlatforms { }
namespace MiniJSON { }
namespace SimpleJSON { }
namespace JsonFx.Json { }
namespace KiiGameServices { }
