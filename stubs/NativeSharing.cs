// Stand-in for the native sharing plug-in (NPBinding, VoxelBusters.NativePlugins.Sharing):
// this machine has no mail service.
namespace VoxelBusters.NativePlugins
{
	public class Sharing
	{
		public bool IsMailServiceAvailable()
		{
			return false;
		}
	}
}

public class NPBinding
{
	private static VoxelBusters.NativePlugins.Sharing s_Sharing = new VoxelBusters.NativePlugins.Sharing();

	public static VoxelBusters.NativePlugins.Sharing Sharing { get { return s_Sharing; } }
}
