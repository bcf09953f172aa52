// Stand-in for four vendor libraries that BubbleDropScript.cs names in its using lines and does not
// use: empty namespaces.
namespace Welrovo.Util { }
namespace Welrovo.RPC { }
namespace GameLoader.Utils { }
namespace GameLoader.Utils.Timer { }
