// Stands in for plug-in namespaces the game imports but takes nothing from: one public marker type in each, so that the
// `using` lines compile (DOTween, Anti-Cheat Toolkit, Prime31, Boomlagoon JSON, and unused Unity / Play Games namespaces).
namespace DG.Tweening { public static class NamespaceMarker { } }
namespace CodeStage.AntiCheat.Storage { public static class NamespaceMarker { } }
namespace CodeStage.AntiCheat.ObscuredTypes { public static class NamespaceMarker { } }
namespace Prime31 { public static class NamespaceMarker { } }
namespace Boomlagoon.JSON { public static class NamespaceMarker { } }
namespace UnityEngine.Advertisements { public static class NamespaceMarker { } }
namespace UnityEngine.Networking { public static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { public static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms.GameCenter { public static class NamespaceMarker { } }
namespace GooglePlayGames.BasicApi { public static class NamespaceMarker { } }
