// Stand-in for the Widgets namespace (UI widget library): TeamItem and TeamManager only import it, so it holds one empty marker.
namespace Widgets {
	public static class WidgetsNamespace { }
}
