// Stand-in for the DevExpress WPF suite (not served here): the enums 055 sets on its grid columns.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Xpf.Core
{
    public enum BestFitArea { None, Header, Rows, All }

    public enum BestFitMode { Default, AllRows, VisibleRows, Smart }
}
