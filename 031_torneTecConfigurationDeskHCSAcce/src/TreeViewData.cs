/*
 * Describes the data a tree view control needs: forest, columns, icons, row appearance, context
 * menu, selection sets, topology builder and initial expansion. TreeViewData fills most of this by
 * looking up a DataModel by name on every property read, then taking a forest or a PropData from
 * it by name. DataModelName, ForestName and ColumnSequenceName must therefore be set before those
 * getters are used. The context menu and initial expansion go through optional functors, and each
 * has its own fallback when no functor is set.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using System.Windows.Forms;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    public enum CustomForestType
    {
        Normal,
        /// <summary>
        /// Standard is an alias with the same underlying value as Normal (0); Reconverge follows
        /// with 1.
        /// </summary>
        Standard = Normal,
        Reconverge
    }

    public interface ITreeViewData
    {
        void InitializeControl(object control);
        ILevelledForest<object> Forest { get; }
        IEnumerable<IColumn<object>> Columns { get; }

        IProperty<object,object> TypeIcon { get; }
        IProperty<object, object> StateIcon { get; }
        IProperty<Pair<int, object>, VoidFunctor<IAppearance>> RowAppearance { get; }
        ContextMenuStrip ContextMenu(object sender, ViewControllerEventArgs eA);

        IReadSet<object> SelectionRead { get; }
        IChangeSet<object> SelectionChange { get; }
        ITopologyBuilder TopologyBuilder{get;}
        Functor<Pair<int, object>, bool> TreeInitiallyExpandedFunctor { get; }

    }
    
    public class TreeViewData : ITreeViewData
    {
        private VoidFunctor<object> m_InitializeControlFunctor = null;
        private Functor<object, ViewControllerEventArgs, ContextMenuStrip> m_ContextMenuFunctor = null;
        private ITopologyBuilder m_TopologyBuilder;

        private Functor<Pair<int, object>, bool> m_TreeInitiallyExpandedFunctor = null;

        public VoidFunctor<object> InitializeControlFunctor
        {
            get
            {
                return m_InitializeControlFunctor;
            }
            set
            {
                m_InitializeControlFunctor = value;
            }
        }

        public Functor<object, ViewControllerEventArgs, ContextMenuStrip> ContextMenuFunctor
        {
            get
            {
                return m_ContextMenuFunctor;
            }
            set
            {
                m_ContextMenuFunctor = value;
            }
        }

        /// <summary>
        /// These public fields are lookup keys. DataModelName selects the model, ForestName selects
        /// its forest, and ColumnSequenceName selects the PropData that supplies columns, icons and
        /// row appearance.
        /// </summary>
        public string DataModelName;
        public string ForestName;
        public string ColumnSequenceName;

        public void InitializeControl(object control)
        {
        }

        public ILevelledForest<object> Forest
        {
            get
            {
                // Nothing is cached: each read repeats the lookup, so changing any of the name
                // fields takes effect on the next read.
                return DataModel.GetDataModel(DataModelName).GetForest(ForestName);
            }
        }

        public IEnumerable<IColumn<object>> Columns
        {
            get
            {
                // This returns PropData's lazy Columnlist, so the column functors run only when
                // the caller enumerates the result.
                return DataModel.GetDataModel(DataModelName).GetPropData(ColumnSequenceName).Columnlist;
            }
        }

        public IProperty<object, object> TypeIcon
        {
            get
            {
                return DataModel.GetDataModel(DataModelName).GetPropData(ColumnSequenceName).TypeIcon;
            }
        }

        public IProperty<object, object> StateIcon
        {
            get
            {
                return DataModel.GetDataModel(DataModelName).GetPropData(ColumnSequenceName).StateIcon;
            }
        }


        public IProperty<Pair<int, object>, VoidFunctor<IAppearance>> RowAppearance
        {
            get
            {
                return DataModel.GetDataModel(DataModelName).GetPropData(ColumnSequenceName).RowAppearance;
            }
        }

        public ContextMenuStrip ContextMenu(object sender, ViewControllerEventArgs eA)
        {
            // The functor is copied to a local so the null check and the call use the same
            // delegate, even if the property is reset in between. Without a functor, no menu
            // (null) is returned.
            var cmf = m_ContextMenuFunctor;
            if (cmf == null)
            {
                return null;
            }
            else
            {
                return cmf(sender, eA);
            }
        }

        public IReadSet<object> SelectionRead
        {
            get
            {
                // Selection comes from DataModel's static defaults, not from any state of this
                // instance.
                return DataModel.StandardDefaultReadSet;
            }
        }

        public IChangeSet<object> SelectionChange
        {
            get
            {
                return DataModel.StandardDefaultChangeSet;
            }
        }

        public ITopologyBuilder TopologyBuilder
        {
            get { return m_TopologyBuilder; }
            set { m_TopologyBuilder = value; }
        }

        // default functor ensures that at most three levels = 2 expanded levels are visible after starting the tree
        private static bool TreeInitiallyExpandedDefault(Pair<int,object> p)
        {
            // p.First is compared as the tree level. Levels 0, 1 and 2 give true and level 3 gives
            // false, so nodes at levels 0 and 1 are expanded and level 2 becomes visible.
            return p.First < 3;
        }

        public Functor<Pair<int, object>, bool> TreeInitiallyExpandedFunctor
        {
            get
            {
                // A null field, whether never set or set to null, falls back to the default, so
                // assigning null restores the three-level behaviour.
                return m_TreeInitiallyExpandedFunctor ?? TreeInitiallyExpandedDefault;
            }
            set
            {
                this.m_TreeInitiallyExpandedFunctor = value;
            }
        }
    }
}
