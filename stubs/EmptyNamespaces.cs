// Stand-in for the namespaces that src/ names only in a using directive (the DOTween, LtInspector and GalroZa store plug-ins): one internal placeholder type each, so the namespace exists.

namespace DG.Tweening
{
	internal class DOTweenPlaceholder
	{
	}
}

namespace LtInspector
{
	internal class LtInspectorPlaceholder
	{
	}
}

namespace GalroZa.Store
{
	internal class GalroZaStorePlaceholder
	{
	}
}
