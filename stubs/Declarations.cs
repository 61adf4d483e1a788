// Replacements for third-party types the game only names in declarations: the shatter toolkit (Edge, UvMapper, ColorMapper), MegaFiers (MegaBox3, MegaModifiers), and the namespaces of JsonFx and HOTween, which the game's usings name but nothing calls.
public class Edge { }
public class UvMapper { }
public class ColorMapper { }
public class MegaBox3 { }
public class MegaModifiers { }

namespace JsonFx.Json
{
	internal static class EmptyNamespacePlaceholder { }
}

namespace Holoville.HOTween
{
	internal static class EmptyNamespacePlaceholder { }
}

namespace Holoville.HOTween.Core
{
	internal static class EmptyNamespacePlaceholder { }
}
