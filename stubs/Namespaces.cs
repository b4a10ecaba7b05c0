// Stand-in for outside namespaces that the game names only in `using` lines (Unity's scene, social,
// purchasing, event-system namespaces and plug-ins); nothing in them is referenced. A namespace
// without a type is not seen from another assembly, so each holds one internal marker type.
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class NamespaceMarker { } }
namespace UnityEngine.Purchasing { internal static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
namespace UnityEngine.Events { internal static class NamespaceMarker { } }
namespace UniRx { internal static class NamespaceMarker { } }
namespace Spine { internal static class NamespaceMarker { } }
namespace Soomla.Store { internal static class NamespaceMarker { } }
namespace Soomla.Purchasing { internal static class NamespaceMarker { } }
namespace MarchingBytes { internal static class NamespaceMarker { } }
namespace EVP { internal static class NamespaceMarker { } }
