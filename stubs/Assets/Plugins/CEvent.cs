// Stand-in for the mobile plug-in's UnionAssets.FLE.CEvent (the data of its events; not available here): src only names the type.
namespace UnionAssets.FLE
{
	public class CEvent
	{
	}
}
