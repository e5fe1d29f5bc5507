/*
 * Groups the integer identifiers the component uses for its commands, its message viewer icon and
 * its log file document type.
 */
namespace torneTec.LogViewerComponent
{
	internal static class Id
	{
		internal static class Command
		{
			internal const int OpenLogWindow = 39800;
			internal const int ShowMessageViewer = 39801;
			internal const int ShowFilterPanel = 39803;
		}

		internal static class Icon
		{
			internal const int MessageViewerIcon = 39802;
		}

		internal static class DocumentType
		{
			internal const int LogFile = 38110;
		}
	}
}
