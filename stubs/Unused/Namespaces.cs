// Stand-in for plug-ins that src/ imports but never calls (touch gestures, path finding, Soul,
// the Facebook SDK, the Unity editor): their namespaces only, so the `using` lines compile.
namespace TouchScript.Gestures { }
namespace Pathfinding.Examples { }
namespace Soul { }
namespace Facebook.Unity { }
namespace UnityEditor { }
