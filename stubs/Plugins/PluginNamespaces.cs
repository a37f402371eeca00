// Stand-in for third-party plugins whose namespaces src imports (MiniJSON, the P31 store kit,
// the game-center manager, the loyalty system) but of which no type is used: only the namespaces
// must exist, and each gets an empty marker class so that it does.
namespace MiniJSON { internal static class PluginNamespace { } }
namespace P31RestKit { internal static class PluginNamespace { } }
namespace GameCenterMgr { internal static class PluginNamespace { } }
namespace LoyaltySystemNameSpace { internal static class PluginNamespace { } }
