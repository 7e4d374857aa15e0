// Plain stand-in for libraries the game only imports by namespace (SimpleJSON, VoxelBusters): one empty type each, so the namespace exists.
namespace SimpleJSON
{
	public static class SimpleJSONPlaceholder { }
}

namespace VoxelBusters.CoreLibrary
{
	public static class CoreLibraryPlaceholder { }
}

namespace VoxelBusters.CoreLibrary.NativePlugins
{
	public static class CoreLibraryNativePluginsPlaceholder { }
}

namespace VoxelBusters.NativePlugins
{
	public static class NativePluginsPlaceholder { }
}
