// Stand-in for Stan's Assets' SA_StatusBar (global namespace): the plug-ins' on-screen status line;
// the last text set is kept.
public static class SA_StatusBar
{
	public static string text { get; set; } = string.Empty;
}
