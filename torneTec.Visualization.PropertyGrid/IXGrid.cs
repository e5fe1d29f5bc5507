namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>The frame's property grid service: shows the properties of the selected objects.</summary>
    public interface IXGrid
    {
        void SetSelectedObject(object selectedObject, object context);
        void SetSelectedObjects(object[] selectedObjects, object context);
    }
}
