/*
 * Two internal values distinguishing an arrangement from an arrangement group.
 */
namespace torneTec.HostCoreServer
{
	enum ArrangementElementType
	{
		Arrangement,
		ArrangementGroup,
	}
}
