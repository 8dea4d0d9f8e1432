// Stand-in for the LormeVel.FLE event plug-in: the type only, as nothing calls it.
namespace LormeVel.FLE
{
	public class CEvent
	{
	}
}
