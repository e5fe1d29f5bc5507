namespace torneTec.Common.Foundation.GUIInterfaces
{
    /// <summary>The look (colours, font) of a row or cell of a view, changed by appearance functors.</summary>
    public interface IAppearance
    {
    }
}
