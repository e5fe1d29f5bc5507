namespace torneTec.Common.Foundation.GUIInterfaces
{
    /// <summary>The look (colours, font) of a row or cell of a view, changed by appearance functors.</summary>
    public interface IAppearance
    {
        System.Drawing.Color BackColor { get; set; }

        System.Drawing.Color ForeColor { get; set; }

        System.Drawing.Font Font { get; set; }
    }
}
