/*
 * Splits its area into two panes separated by a GridSplitter, stacked as rows or placed side by
 * side as columns, and reports the pane sizes through dependency properties and PropertyChanged.
 * The three parts join the grid only once FirstChild, Splitter and SecondChild are all set, and
 * definitions are rebuilt only when switching axis from a layout of three definitions. Window size
 * changes prepare the layout. A drag, or any change to the third definition's size, stores the
 * second pane's size in SplitterPosition. A double-click on the splitter swaps the axis, rebuilds
 * the definitions and moves the handler that watches the third definition. ActualSecondChildSize
 * carries the second pane's extent between these steps, and the Tree target makes FirstChildSize
 * and SecondChildSize derive from it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
    internal partial class FlexibleGrid : Grid, INotifyPropertyChanged
    {
        /// <summary>
        /// Becomes true at the first WindowWidth or WindowHeight change whose previous value is
        /// positive, and that path then runs ArrangeRowsAndColumns only once; until then each size
        /// change of the third definition runs it again.
        /// </summary>
        private bool resizeBehaviorPrepared = false;
        /// <summary>
        /// Set when a drag ends or the axis changes while the target is Tree; the next
        /// SplitterPosition change re-applies SecondChildSize to the third definition and clears
        /// it, so the correction happens once per such event.
        /// </summary>
        private bool correctSizeAfterSplitterDragged = false;

        /// <summary>
        /// Rows stacks the panes with the splitter at row 1; Columns places them side by side with
        /// the splitter at column 1. Changing it runs OnOrientationChanged, which rebuilds the
        /// definitions.
        /// </summary>
        public static readonly DependencyProperty GridOrientationProperty =
            DependencyProperty.Register(
                "GridOrientation",
                typeof(GridResizeDirection),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    GridResizeDirection.Rows,
                    new PropertyChangedCallback(OnOrientationChanged)));

        /// <summary>
        /// Size of the second pane. SplitterMoved writes the third definition's actual pixel size
        /// here, and the callback copies it onto the second child's Width or Height; negative
        /// values are ignored by the callback.
        /// </summary>
        public static readonly DependencyProperty SplitterPositionProperty =
            DependencyProperty.Register(
                "SplitterPosition",
                typeof(GridLength),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    GridLength.Auto,
                    new PropertyChangedCallback(OnSplitterPositionChanged)));

        /// <summary>
        /// Only Tree makes FirstChildSize and SecondChildSize follow ActualSecondChildSize and
        /// enables the correction after drags and axis changes; any other target leaves both at
        /// fixed defaults.
        /// </summary>
        public static readonly DependencyProperty SplitterPositionTargetProperty =
            DependencyProperty.Register(
                "SplitterPositionTarget",
                typeof(ProjectsViewModel.SplitterPositionTarget),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    ProjectsViewModel.SplitterPositionTarget.InfoField,
                    new PropertyChangedCallback(OnSplitterPositionTargetChanged)));

        /// <summary>
        /// Defaults to NaN, so the first assigned width has a NaN old value and fails the positive
        /// check in OnWidthChanged; preparation waits for a later change, for example 1024 to 1000.
        /// </summary>
        public static readonly DependencyProperty WindowWidthProperty =
            DependencyProperty.Register(
                "WindowWidth",
                typeof(double),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    double.NaN,
                    new PropertyChangedCallback(OnWidthChanged)));

        /// <summary>
        /// Same NaN default and same handling as WindowWidth, but its callback never rewrites a
        /// definition's size.
        /// </summary>
        public static readonly DependencyProperty WindowHeightProperty =
            DependencyProperty.Register(
                "WindowHeight",
                typeof(double),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    double.NaN,
                    new PropertyChangedCallback(OnHeightChanged)));

        /// <summary>
        /// Extent of the second pane along the split axis: its width in Columns, its height in
        /// Rows. Each change raises PropertyChanged for it and for both derived size properties.
        /// </summary>
        public static readonly DependencyProperty ActualSecondChildSizeProperty =
            DependencyProperty.Register(
                "ActualSecondChildSize",
                typeof(double),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    double.NaN,
                    new PropertyChangedCallback(OnActualSecondChildSizeChanged)));

        /// <summary>
        /// Registered as SplitterPositionHasChanged to match its wrapper property, with no change
        /// callback; SplitterMoved sets it to true after each stored move.
        /// </summary>
        public static readonly DependencyProperty SplitterPositionChangedProperty =
            DependencyProperty.Register(
                "SplitterPositionHasChanged",
                typeof(bool),
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(
                    false,
                    null));

        /// <summary>
        /// This default splitter gets no mouse or drag handlers; only a splitter assigned through
        /// Splitter is wired to toggle the axis and to store drags.
        /// </summary>
        private GridSplitter splitter = new GridSplitter();

        public GridResizeDirection GridOrientation
        {
            get
            {
                return (GridResizeDirection)GetValue(GridOrientationProperty);
            }

            set
            {
                SetValue(GridOrientationProperty, value);
            }
        }

        public GridLength SplitterPosition
        {
            get
            {
                return (GridLength)GetValue(SplitterPositionProperty);
            }

            set
            {
                SetValue(SplitterPositionProperty, value);
            }
        }

        public ProjectsViewModel.SplitterPositionTarget SplitterPositionTarget
        {
            get
            {
                return (ProjectsViewModel.SplitterPositionTarget)GetValue(
                    SplitterPositionTargetProperty);
            }

            set
            {
                SetValue(SplitterPositionTargetProperty, value);
            }
        }

        public double WindowWidth
        {
            get
            {
                return (System.Double)GetValue(WindowWidthProperty);
            }

            set
            {
                this.SetValue(WindowWidthProperty, value);
            }
        }

        public double WindowHeight
        {
            get
            {
                return (System.Double)GetValue(WindowHeightProperty);
            }

            set
            {
                this.SetValue(WindowHeightProperty, value);
            }
        }

        public double ActualSecondChildSize
        {
            get
            {
                return (double)GetValue(ActualSecondChildSizeProperty);
            }

            set
            {
                // Only take positive values; zero can occur during the
                // window initialize phase.
                if (value > 0)
                {
                    SetValue(ActualSecondChildSizeProperty, value);
                }

                // Raised even when the value was rejected, so listeners re-read the stored size;
                // when an accepted value differs from the old one, the change callback raises the
                // same name again.
                OnPropertyChanged("ActualSecondChildSize");
            }
        }

        public bool SplitterPositionHasChanged
        {
            get
            {
                return (bool)GetValue(SplitterPositionChangedProperty);
            }

            set
            {
                this.SetValue(SplitterPositionChangedProperty, value);
            }
        }

        /// <summary>
        /// Star share for the first pane. Any target other than Tree, an orientation other than
        /// Rows or Columns, or a missing size gives 1*.
        /// </summary>
        public GridLength FirstChildSize
        {
            get
            {
                if (ProjectsViewModel.SplitterPositionTarget.Tree == SplitterPositionTarget)
                {
                    if (GridResizeDirection.Rows == GridOrientation)
                    {
                        // Height is the assigned Height property, NaN unless set, so NaN fails
                        // this test. With Height 600 and ActualSecondChildSize 200 the result is
                        // 400*.
                        if (this.ActualSecondChildSize > 0 && this.Height > 0)
                        {
                            return new GridLength(this.Height - this.ActualSecondChildSize, GridUnitType.Star);
                        }
                        else
                        {
                            return new GridLength(1, GridUnitType.Star);
                        }
                    }
                    else if (GridResizeDirection.Columns == GridOrientation)
                    {
                        if (this.ActualSecondChildSize > 0 && this.Width > 0)
                        {
                            return new GridLength(this.Width - this.ActualSecondChildSize, GridUnitType.Star);
                        }
                        else
                        {
                            return new GridLength(1, GridUnitType.Star);
                        }
                    }
                }

                return new GridLength(1, GridUnitType.Star);
            }
        }

        /// <summary>
        /// With target Tree and a positive ActualSecondChildSize the result uses the Auto unit
        /// built from that size. Before the size is known it is 1*, matching FirstChildSize's
        /// fallback so both panes share equally; other targets give Auto.
        /// </summary>
        public GridLength SecondChildSize
        {
            get
            {
                if (ProjectsViewModel.SplitterPositionTarget.Tree == SplitterPositionTarget)
                {
                    if (this.ActualSecondChildSize > 0)
                    {
                        return new GridLength(this.ActualSecondChildSize, GridUnitType.Auto);
                    }
                    else 
                    {
                        return new GridLength(1, GridUnitType.Star);
                    }
                }
                else
                {
                    return GridLength.Auto;
                }
            }
        }

        /// <summary>
        /// Every assignment adds another pair of handlers to the splitter it is given. A replaced part
        /// leaves the grid, and parts not yet in the grid are added once all three parts are set.
        /// </summary>
        public GridSplitter Splitter
        {
            get 
            {
                return this.splitter; 
            }

            set
            {
                this.Children.Remove(this.splitter);
                this.splitter = value;
                this.splitter.MouseDoubleClick += this.SplitterOnMouseDoubleClick;
                this.splitter.DragCompleted += this.SplitterOnDragCompleted;
                this.CheckCompletion();
            }
        }

        public FrameworkElement FirstChild 
        {
            get
            {
                return this.firstChild;
            }

            set
            {
                this.Children.Remove(this.firstChild);
                this.firstChild = value;
                this.CheckCompletion();
            }
        }

        public FrameworkElement SecondChild
        {
            get
            {
                return this.secondChild;
            }

            set
            {
                this.Children.Remove(this.secondChild);
                this.secondChild = value;
                this.CheckCompletion();
            }
        }

        private FrameworkElement firstChild;
        private FrameworkElement secondChild;

        /// <summary>
        /// Runs on every WindowWidth change once a second child exists. After a change from a
        /// positive width, the first such pass places the children and every such pass renews the
        /// min and max limits; each pass then records the second pane's current extent.
        /// </summary>
        private static void OnWidthChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlexibleGrid grid = source as FlexibleGrid;

            if (null != grid && grid.SecondChild != null)
            {
                // Check if the window the tree belongs to already had its size set. 
                double oldValue = (double)e.OldValue;
                if (oldValue > 0)
                {
                    // The flag is shared with OnHeightChanged, so only the first qualifying change
                    // from either window dimension places the children.
                    if (!grid.resizeBehaviorPrepared)
                    {
                        grid.resizeBehaviorPrepared = true;
                        grid.ArrangeRowsAndColumns();
                    }

                    grid.SetMinHeightOrWidth(); 
                }

                if (grid.GridOrientation == GridResizeDirection.Columns)
                {
                    // Read from the last layout pass, so it may lag the new window size; zero
                    // readings are dropped by the ActualSecondChildSize setter.
                    grid.ActualSecondChildSize = grid.SecondChild.ActualWidth;

                    if (grid.SplitterPositionTarget == ProjectsViewModel.SplitterPositionTarget.Tree)
                    {
                        // Writing SecondChildSize into the third column requires at least three
                        // column definitions in the column layout.
                        if (grid.SecondChild.ActualWidth > 0)
                        {
                            (grid.ColumnDefinitions[2]).Width = grid.SecondChildSize;
                        }
                    }
                }
                else
                {
                    grid.ActualSecondChildSize = grid.SecondChild.ActualHeight;
                }
            }
        }

        /// <summary>
        /// Mirror of OnWidthChanged for WindowHeight, sharing resizeBehaviorPrepared, but it never
        /// sets the third definition's size.
        /// </summary>
        private static void OnHeightChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlexibleGrid grid = source as FlexibleGrid;

            if (null != grid && grid.SecondChild != null)
            {
                // Check if the window the tree belongs to already had its size set. 
                double oldValue = (double)e.OldValue;
                if (oldValue > 0)
                {
                    if (!grid.resizeBehaviorPrepared)
                    {
                        grid.resizeBehaviorPrepared = true;
                        grid.ArrangeRowsAndColumns();
                    }
                    
                    grid.SetMinHeightOrWidth(); 
                }

                if (grid.GridOrientation == GridResizeDirection.Columns)
                {
                    grid.ActualSecondChildSize = grid.SecondChild.ActualWidth;
                }
                else
                {
                    grid.ActualSecondChildSize = grid.SecondChild.ActualHeight;
                }
            }
        }

        /// <summary>
        /// Pushes a new SplitterPosition onto the second child and, after a drag or axis change
        /// with target Tree, re-applies SecondChildSize to the third definition. Nothing happens
        /// without a second child or when the value is negative.
        /// </summary>
        private static void OnSplitterPositionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlexibleGrid grid = source as FlexibleGrid;

            if (null != grid && null != grid.SecondChild && e.NewValue is GridLength)
            {
                var splitterPos = (GridLength)e.NewValue;
                if (splitterPos.Value >= 0)
                {
                    if (GridResizeDirection.Columns == grid.GridOrientation)
                    {
                        // The pixel value becomes an explicit Width in Columns or Height in Rows;
                        // the other dimension is left as it was.
                        grid.SecondChild.Width = splitterPos.Value;
                    }
                    else
                    {
                        grid.SecondChild.Height = splitterPos.Value;
                    }

                    // ActualWidth and ActualHeight still hold the last layout pass's values here,
                    // because the Width or Height just set has not been laid out yet.
                    if (grid.GridOrientation == GridResizeDirection.Columns)
                    {
                        grid.ActualSecondChildSize = grid.SecondChild.ActualWidth;
                    }
                    else
                    {
                        grid.ActualSecondChildSize = grid.SecondChild.ActualHeight;
                    }

                    // The flag is consumed once: the third definition is reset only when exactly
                    // three definitions exist, but the flag is cleared even when that count check
                    // fails.
                    if (ProjectsViewModel.SplitterPositionTarget.Tree == grid.SplitterPositionTarget &&
                        grid.correctSizeAfterSplitterDragged)
                    {
                        if (GridResizeDirection.Rows == grid.GridOrientation)
                        {
                            if (grid.RowDefinitions.Count == 3)
                            {
                                grid.RowDefinitions[2].Height = grid.SecondChildSize;
                            }
                        }
                        else if (GridResizeDirection.Columns == grid.GridOrientation)
                        {
                            if (grid.ColumnDefinitions.Count == 3)
                            {
                                grid.ColumnDefinitions[2].Width = grid.SecondChildSize;
                            }
                        }

                        grid.correctSizeAfterSplitterDragged = false;
                    }
                }
            }
        }

        /// <summary>
        /// FirstChildSize and SecondChildSize are computed from this size on each read, so
        /// listeners are told to re-read all three. Nothing is raised while no second child is set.
        /// </summary>
        private static void OnActualSecondChildSizeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlexibleGrid grid = source as FlexibleGrid;

            if (null != grid && grid.SecondChild != null)
            {
                grid.OnPropertyChanged("ActualSecondChildSize");
                grid.OnPropertyChanged("SecondChildSize");
                grid.OnPropertyChanged("FirstChildSize");
            }
        }

        /// <summary>
        /// FirstChildSize and SecondChildSize depend on the target, so listeners re-read both.
        /// </summary>
        private static void OnSplitterPositionTargetChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlexibleGrid grid = source as FlexibleGrid;

            if (null != grid)
            {
                grid.OnPropertyChanged("SecondChildSize");
                grid.OnPropertyChanged("FirstChildSize");
            }
        }

        /// <summary>
        /// Places the three parts on the current axis and aligns the splitter without touching the
        /// definitions. The first child, splitter and second child take index 0, 1 and 2 on the
        /// split axis and 0 on the other, matching the definitions ArrangeControls builds.
        /// </summary>
        private void ArrangeRowsAndColumns()
        {
            this.SetMinHeightOrWidth();
            this.SetAligment();

            if (GridOrientation == GridResizeDirection.Columns)
            {
                // Set the children into column 0 and 2
                SetRow(this.firstChild, 0);
                SetRow(this.splitter, 0);
                SetRow(this.secondChild, 0);

                SetColumn(this.firstChild, 0);
                SetColumn(this.splitter, 1);
                SetColumn(this.secondChild, 2);

                this.splitter.VerticalAlignment = VerticalAlignment.Stretch;
                this.splitter.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else
            {
                // Set the children into row 0 and 2
                SetColumn(this.firstChild, 0);
                SetColumn(this.splitter, 0);
                SetColumn(this.secondChild, 0);

                SetRow(this.firstChild, 0);
                SetRow(this.splitter, 1);
                SetRow(this.secondChild, 2);

                this.splitter.VerticalAlignment = VerticalAlignment.Top;
                this.splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
        }

        /// <summary>
        /// With target Tree, the second pane's extent is carried over from the old layout first,
        /// because its old height becomes its new width and vice versa. The definitions are rebuilt
        /// afterwards, and the size is then marked for correction on the next SplitterPosition
        /// change.
        /// </summary>
        private static void OnOrientationChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlexibleGrid grid = source as FlexibleGrid;

            if (null != grid)
            {
                if (ProjectsViewModel.SplitterPositionTarget.Tree == grid.SplitterPositionTarget)
                {
                    // The layout still follows the old axis here, so switching to Columns reads
                    // the pane's height and switching to Rows reads its width.
                    if (grid.GridOrientation == GridResizeDirection.Columns && grid.SecondChild.ActualWidth > 0)
                    {
                        grid.ActualSecondChildSize = grid.SecondChild.ActualHeight;
                    }
                    else if (grid.SecondChild.ActualHeight > 0)
                    {
                        grid.ActualSecondChildSize = grid.SecondChild.ActualWidth;
                    }
                }

                grid.SetAligment();
                grid.ArrangeControls();

                if (ProjectsViewModel.SplitterPositionTarget.Tree == grid.SplitterPositionTarget)
                {
                    // Set after ArrangeControls, so the next SplitterPosition change resets the
                    // third definition to the carried-over SecondChildSize.
                    grid.correctSizeAfterSplitterDragged = true;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name when none is passed; each call in
        /// this class passes a name explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// ArrangeControls attaches this to the size property of the third definition, so it runs
        /// whenever that definition's width or height changes, including during a drag. Until a
        /// window-size change has prepared the layout it re-places the children, and SplitterMoved
        /// then stores the new size.
        /// </summary>
        private void SplitterPositionChanged(object sender, EventArgs e)
        {
            if (!this.resizeBehaviorPrepared)
            {
                this.ArrangeRowsAndColumns();
            }

            this.SplitterMoved();
        }

        private void SplitterOnMouseDoubleClick(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            this.ToggleOrientation();
        }

        /// <summary>
        /// Rows and Columns alternate; the GridOrientation setter then runs OnOrientationChanged,
        /// which rebuilds the layout.
        /// </summary>
        private void ToggleOrientation()
        {
            GridResizeDirection oldValue = this.GridOrientation;
            GridResizeDirection newValue = this.GridOrientation == GridResizeDirection.Rows
                ? GridResizeDirection.Columns
                : GridResizeDirection.Rows;

            if (oldValue != newValue)
            {
                this.GridOrientation = newValue;
            }
        }

        private void SplitterOnDragCompleted(object sender, DragCompletedEventArgs dragCompletedEventArgs)
        {
            // Only drags that end with a non-zero horizontal or vertical change are stored, in
            // either direction.
            if (0 != dragCompletedEventArgs.HorizontalChange || 0 != dragCompletedEventArgs.VerticalChange)
            {
                if (ProjectsViewModel.SplitterPositionTarget.Tree == this.SplitterPositionTarget)
                {
                    this.correctSizeAfterSplitterDragged = true;
                }

                this.SplitterMoved();
            }
        }

        /// <summary>
        /// Rebuilds the definitions for the current axis from the other axis's three definitions.
        /// The watch handler moves from the old third definition to the new one, the new
        /// definitions take FirstChildSize, a 3-pixel splitter track and SecondChildSize, and the
        /// splitter's and second child's Width and Height are swapped. Without exactly three
        /// definitions on the other axis nothing is rebuilt, so a repeated call for the same axis
        /// only refreshes the limits.
        /// </summary>
        private void ArrangeControls()
        {
            if (null != this.splitter)
            {
                this.splitter.ResizeDirection = this.GridOrientation;

                if (GridResizeDirection.Columns == this.GridOrientation)
                {
                    if (3 == this.RowDefinitions.Count)
                    {
                        // Remove value changed handler from row definition.
                        DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(RowDefinition.HeightProperty, typeof(ItemsControl));
                        if (null != dpd)
                        {
                            // Detached before the rows are cleared, so the old third row no longer
                            // triggers SplitterPositionChanged.
                            dpd.RemoveValueChanged(this.RowDefinitions[2], this.SplitterPositionChanged);
                        }

                        this.ColumnDefinitions.Clear();
                        // FirstChildSize and SecondChildSize are read while the rows still exist,
                        // using the ActualSecondChildSize that OnOrientationChanged captured.
                        this.ColumnDefinitions.Add(
                            new ColumnDefinition()
                            {
                                Width = this.FirstChildSize
                            });

                        this.ColumnDefinitions.Add(
                            new ColumnDefinition()
                            {
                                Width = new GridLength(3)
                            });

                        // FindResource throws when the key cannot be resolved from this grid's
                        // resources, so the style key must be reachable from here.
                        this.ColumnDefinitions.Add(
                            new ColumnDefinition()
                            {
                                Width = this.SecondChildSize,
                                Style = this.FindResource("ColumnDefinitionStyle") as Style
                            });

                        // Each definition, the splitter track included, gets MaxWidth =
                        // ActualWidth - MinSize - 3. With ActualWidth 800 and MinSize 150 that is
                        // 647, which leaves MinSize plus the 3-pixel track for the other pane.
                        foreach (ColumnDefinition definition in this.ColumnDefinitions)
                        {
                            if (this.ActualWidth > 0)
                            {
                                definition.MaxWidth = this.ActualWidth - ProjectsViewModel.MinSize - 3;
                            }
                        }

                        this.RowDefinitions.Clear();

                        SetRow(this.firstChild, 0);
                        SetRow(this.splitter, 0);
                        SetRow(this.secondChild, 0);

                        SetColumn(this.firstChild, 0);
                        SetColumn(this.splitter, 1);
                        SetColumn(this.secondChild, 2);

                        this.splitter.VerticalAlignment = VerticalAlignment.Stretch;
                        this.splitter.HorizontalAlignment = HorizontalAlignment.Left;

                        // Swapping turns a horizontal bar into a vertical one: Height 3 with Width
                        // NaN becomes Width 3 with Height NaN. The second child's explicit size
                        // turns the same way.
                        double values = this.splitter.Width;
                        this.splitter.Width = this.splitter.Height;
                        this.splitter.Height = values;

                        values = this.secondChild.Width;
                        this.secondChild.Width = this.secondChild.Height;
                        this.secondChild.Height = values;

                        // Add value changed handler to column definition.
                        dpd = DependencyPropertyDescriptor.FromProperty(ColumnDefinition.WidthProperty, typeof(ItemsControl));
                        if (null != dpd)
                        {
                            dpd.AddValueChanged(this.ColumnDefinitions[2], this.SplitterPositionChanged);
                        }
                    }
                }
                else if (GridResizeDirection.Rows == this.GridOrientation)
                {
                    // Same rebuild in the other direction, from three column definitions to three
                    // rows.
                    if (3 == this.ColumnDefinitions.Count)
                    {
                        // Remove value changed handler from column definition.
                        DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(ColumnDefinition.WidthProperty, typeof(ItemsControl));
                        if (null != dpd)
                        {
                            dpd.RemoveValueChanged(this.ColumnDefinitions[2], this.SplitterPositionChanged);
                        }

                        this.RowDefinitions.Clear();
                        this.RowDefinitions.Add(
                            new RowDefinition()
                            {
                                Height = this.FirstChildSize
                            });
                        this.RowDefinitions.Add(
                            new RowDefinition()
                            {
                                Height = new GridLength(3)
                            });
                        this.RowDefinitions.Add(
                            new RowDefinition()
                            {
                                Height = this.SecondChildSize,
                                Style = this.FindResource("RowDefinitionStyle") as Style
                            });

                        // Row limits follow the column rule: ActualHeight 600 and MinSize 150 give
                        // MaxHeight 447 for each row.
                        foreach (RowDefinition definition in this.RowDefinitions)
                        {
                            if (this.ActualHeight > 0)
                            {
                                definition.MaxHeight = this.ActualHeight - ProjectsViewModel.MinSize - 3;
                            }
                        }

                        this.ColumnDefinitions.Clear();

                        SetColumn(this.firstChild, 0);
                        SetColumn(this.splitter, 0);
                        SetColumn(this.secondChild, 0);

                        SetRow(this.firstChild, 0);
                        SetRow(this.splitter, 1);
                        SetRow(this.secondChild, 2);

                        this.splitter.VerticalAlignment = VerticalAlignment.Top;
                        this.splitter.HorizontalAlignment = HorizontalAlignment.Stretch;

                        double values = this.splitter.Height;
                        this.splitter.Height = this.splitter.Width;
                        this.splitter.Width = values;

                        values = this.secondChild.Height;
                        this.secondChild.Height = this.secondChild.Width;
                        this.secondChild.Width = values;

                        // Add value changed handler to row definition.
                        dpd = DependencyPropertyDescriptor.FromProperty(RowDefinition.HeightProperty, typeof(ItemsControl));
                        if (null != dpd)
                        {
                            dpd.AddValueChanged(this.RowDefinitions[2], this.SplitterPositionChanged);
                        }
                    }
                }
            }

            // Runs whether or not a rebuild happened, re-applying minimum and maximum sizes to
            // whichever three definitions now exist.
            this.SetMinHeightOrWidth();
        }

        /// <summary>
        /// Makes the second child fill its cell, but only once both children are set; the first
        /// child's alignment is left as it is.
        /// </summary>
        private void SetAligment()
        {
            if (null != this.secondChild && null != this.firstChild)
            {
                this.secondChild.VerticalAlignment = VerticalAlignment.Stretch;
                this.secondChild.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
        }

        /// <summary>
        /// Stores the third definition's rendered size as a pixel SplitterPosition, which runs
        /// OnSplitterPositionChanged and copies the size onto the second child. Without three
        /// definitions on the current axis the position is kept, yet the flag is still set and both
        /// notifications are still raised.
        /// </summary>
        private void SplitterMoved()
        {
            if (GridResizeDirection.Rows == this.GridOrientation)
            {
                if (3 == this.RowDefinitions.Count)
                {
                    this.SplitterPosition = new GridLength(this.RowDefinitions[2].ActualHeight);
                }
            }
            else if (GridResizeDirection.Columns == this.GridOrientation)
            {
                if (3 == this.ColumnDefinitions.Count)
                {
                    this.SplitterPosition = new GridLength(this.ColumnDefinitions[2].ActualWidth);
                }
            }

            this.SplitterPositionHasChanged = true;
            // Raised in addition to the dependency property changes, for listeners subscribed to
            // this grid's PropertyChanged.
            this.OnPropertyChanged("SplitterPositionHasChanged");
            this.OnPropertyChanged("SplitterPosition");
        }

        private void CheckCompletion()
        {
            // Runs on every setter call once all three parts exist; parts already in the grid are
            // not added again and SizeChanged is subscribed only once.
            if (null != this.firstChild && null != this.splitter && null != this.secondChild)
            {
                if (!this.Children.Contains(this.firstChild))
                {
                    this.Children.Add(this.firstChild);
                }

                if (!this.Children.Contains(this.splitter))
                {
                    this.Children.Add(this.splitter);
                }

                if (!this.Children.Contains(this.secondChild))
                {
                    this.Children.Add(this.secondChild);
                }

                // The splitter's resize direction follows the current axis each time the parts are
                // completed, not only on axis changes.
                this.splitter.ResizeDirection = this.GridOrientation;

                this.SetMinHeightOrWidth();

                this.SizeChanged -= this.OnGridSizeChanged;
                this.SizeChanged += this.OnGridSizeChanged;

                // Listeners re-read both derived sizes now that both panes exist.
                this.OnPropertyChanged("FirstChildSize");
                OnPropertyChanged("SecondChildSize");
            }
        }

        /// <summary>
        /// Acts only when the current axis has exactly three definitions. The first and third get
        /// MinSize as their minimum and, once the grid has a positive actual size, its size minus
        /// MinSize minus 3 as their maximum; the middle track is left unchanged.
        /// </summary>
        private void SetMinHeightOrWidth()
        {
            if (GridResizeDirection.Columns == this.GridOrientation)
            {
                if (3 == this.ColumnDefinitions.Count)
                {
                    this.ColumnDefinitions[0].MinWidth = ProjectsViewModel.MinSize;
                    this.ColumnDefinitions[2].MinWidth = ProjectsViewModel.MinSize;

                    if (this.ActualWidth > 0)
                    {
                        this.ColumnDefinitions[0].MaxWidth = this.ActualWidth - ProjectsViewModel.MinSize - 3;
                        this.ColumnDefinitions[2].MaxWidth = this.ActualWidth - ProjectsViewModel.MinSize - 3;
                    }
                }
            }
            else if (GridResizeDirection.Rows == this.GridOrientation)
            {
                if (3 == this.RowDefinitions.Count)
                {
                    this.RowDefinitions[0].MinHeight = ProjectsViewModel.MinSize;

                    if (this.ActualHeight > 0)
                    {
                        this.RowDefinitions[0].MaxHeight = this.ActualHeight - ProjectsViewModel.MinSize - 3;
                        this.RowDefinitions[2].MaxHeight = this.ActualHeight - ProjectsViewModel.MinSize - 3;
                    }

                    this.RowDefinitions[2].MinHeight = ProjectsViewModel.MinSize;
                }
            }
        }

        /// <summary>
        /// Keeps the maximum limits in step with the grid's new size. Unlike SetMinHeightOrWidth it
        /// limits all definitions on the current axis, the middle track included, and then prompts
        /// listeners to re-read ActualSecondChildSize.
        /// </summary>
        private void OnGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ActualWidth > 0 && GridResizeDirection.Columns == this.GridOrientation)
            {
                foreach (ColumnDefinition definition in this.ColumnDefinitions)
                {
                    definition.MaxWidth = this.ActualWidth - ProjectsViewModel.MinSize - 3;
                }
            }
            else if (this.ActualHeight > 0 && GridResizeDirection.Rows == this.GridOrientation)
            {
                foreach (RowDefinition definition in this.RowDefinitions)
                {
                    definition.MaxHeight = this.ActualHeight - ProjectsViewModel.MinSize - 3;
                }
            }

            this.OnPropertyChanged("ActualSecondChildSize");
        }
    }
}
