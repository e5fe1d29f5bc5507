/*
 * Keeps an ordered list of column-producing functors, plus icon and row-appearance properties, for
 * a tree view to read. Fixed columns and computed column sources share that one list because each
 * fixed column is wrapped in a functor. Columnlist calls the functors only when it is enumerated,
 * so the columns it yields can differ from one enumeration to the next.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.GUIDataStructures;

namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    public class PropData
    {
        /// <summary>
        /// Each functor is called again on every enumeration of Columnlist, not once when it is
        /// added, so a functor can return different columns each time.
        /// </summary>
        private IList<Functor<IEnumerable<IColumn<Object>>>> columnFunctorList;
        private IProperty<Object, Object> typeIcon, stateIcon;
        private IProperty<Pair<int, Object>, VoidFunctor<IAppearance>> rowAppearance;

        public PropData()
        {
            this.columnFunctorList = new List<Functor<IEnumerable<IColumn<Object>>>>();
        }

        /// <summary>
        /// Functors run in the order they were added, and their results are flattened; a null
        /// result is skipped. For example, functors returning [A, B], null and [C] yield A, B, C.
        /// Adding to the list during an enumeration makes List&lt;T&gt; throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<IColumn<Object>> Columnlist
        {
            get
            {
                foreach (Functor<IEnumerable<IColumn<Object>>> colFunctor in this.columnFunctorList)
                {
                    IEnumerable<IColumn<Object>> colEnum = colFunctor();
                    if (colEnum != null)
                    {
                        foreach (IColumn<Object> column in colEnum)
                        {
                            yield return column;
                        }
                    }
                }
            }
        }

        public void ClearColumnFunctorList()
        {
            this.columnFunctorList.Clear();
        }

        public void AddToColumnFunctorList(IColumn<Object> col)
        {
            if (col != null)
            {
                // A null column adds nothing; otherwise the closure captures col, so the same
                // column object is yielded on every enumeration.
                columnFunctorList.Add(() => new OneValueEnumerable<IColumn<Object>>(col));
            }
        }

        public void AddToColumnFunctorList(IEnumerable<IColumn<object>> cols)
        {
            foreach (IColumn<Object> col in cols)
            {
                AddToColumnFunctorList(col);
            }
        }

        /// <summary>
        /// The functor is stored as given and only invoked later, during enumeration of Columnlist.
        /// </summary>
        public void AddToColumnFunctorList(Functor<IEnumerable<IColumn<object>>> f)
        {
            this.columnFunctorList.Add(f);
        }

        public void AddToColumnFunctorList(IEnumerable<Functor<IEnumerable<IColumn<object>>>> cols)
        {
            foreach (Functor<IEnumerable<IColumn<object>>> col in cols)
            {
                AddToColumnFunctorList(col);
            }
        }

        public IProperty<Object, Object> TypeIcon
        {
            get
            {
                return this.typeIcon;
            }
            set
            {
                this.typeIcon = value;
            }
        }

        public IProperty<Object, Object> StateIcon
        {
            get
            {
                return this.stateIcon;
            }
            set
            {
                this.stateIcon = value;
            }
        }

        public IProperty<Pair<int, Object>, VoidFunctor<IAppearance>> RowAppearance
        {
            get
            {
                return this.rowAppearance;
            }
            set
            {
                this.rowAppearance = value;
            }
        }
    }
}
