/*
 * Builds a signal chain view over a system configuration. Blocks are sorted into columns by block
 * type, and can be restricted to the blocks and links held by a set of working views. Pins come
 * from assigned left or right pin forests when set, or else from each block's sub-block/port
 * hierarchy. Columns must be added before blocks are placed, because placement looks up the column
 * for each block type. Configuration events refill the affected columns and raise Changed, two of
 * them on a new thread, and most column and pin-forest updates take a lock on the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using System.Windows.Forms;

using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.Forest;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.Common.Foundation.BasicDataStructures.SignalChain;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.ReadSet;
using torneTec.Common.Foundation.BasicDataStructures.Function;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;

namespace torneTec.ConfigurationDesk.HCSAccess.SignalChain
{
	internal class HCSSignalChain<T> : DisposableBase, ISignalChain<T>, ISignalChainManipulator<T>
	{
		/// <summary>
		/// Column order is fixed here: Decoration becomes column 0, Application 1 and Platform 2.
		/// Every block of the configuration that passes BlockBelongsToSignalChain with no column
		/// filter is then placed in its column.
		/// </summary>
		public static HCSSignalChain<T> SignalChainForWorkingViews(ISystemConfiguration sC, IEnumerable wVs)
		{
			HCSSignalChain<T> sCF = new HCSSignalChain<T>(sC, wVs);
			sCF.AddColumn(BlockType.Decoration);
			sCF.AddColumn(BlockType.Application);
			sCF.AddColumn(BlockType.Platform);
			sCF.AddBlocksChecked(sC.GetAllBlocks(), null);
			return sCF;
		}

		private ISystemConfiguration SystemConfiguration
		{
			get {return m_SystemConfiguration;}
			set
			{
				m_SystemConfiguration = value;
			}
		}

		private void ExposeObject(T t)
		{
			if(m_ExposedObjectsManager != null)
				m_ExposedObjectsManager.Expose(t);
		}

		/// <summary>
		/// Looks up the index that AddColumn registered for the block's type, so the type must have
		/// been added as a column first.
		/// </summary>
		private int ColumnIndexForBlock(IBlock block)
		{
			return m_ColumnForBlock[block.BlockType];
		}

		private List<T> ColumnListForBlock(IBlock block)
		{
			return m_Columns[m_ColumnForBlock[block.BlockType]];
		}

		/// <summary>
		/// Moves the Changed subscription from the old forest to the new one, so only the current
		/// pin forest triggers PinForestChangedEventHandler; ReplaceAndReferenceCount does the
		/// reference swap in between.
		/// </summary>
		private void SetPinForest(ref IForest<T> var, IForest<T> forest)
		{
			if(var != null)
				var.Changed -= new VoidFunctor<IForest<T>, ForestChangedEventArgs<T> > (PinForestChangedEventHandler);
			ReplaceAndReferenceCount<IForest<T> >(ref var, forest);
			if(var != null)
				var.Changed += new VoidFunctor<IForest<T>, ForestChangedEventArgs<T> > (PinForestChangedEventHandler);
		}
		#region ISignalChainManipulator<T> Members

		private ISystemConfiguration m_SystemConfiguration = null;
		private Set<IArrangement> m_WorkingViews = null;

		public bool ShowAllLinks
		{
			get {return m_ShowAllLinks;}
			set {m_ShowAllLinks = value;}
		}

		public IForest<T> LeftPinForest
		{
			get
			{
				return m_LeftPinForest;
			}
			set
			{
				lock(this)
				{
					SetPinForest(ref m_LeftPinForest, value);
					// Null event args, as with every pin-forest change here, carry no column or
					// pin detail.
					RaiseEvent(null);
				}
			}
		}

		public IForest<T> RightPinForest
		{
			get
			{
				return m_RightPinForest;
			}
			set
			{
				lock(this)
				{
					SetPinForest(ref m_RightPinForest, value);
					RaiseEvent(null);
				}
			}
		}

		/// <summary>
		/// Replaces both forests under one lock and raises a single event, where setting
		/// LeftPinForest and RightPinForest one after the other would raise two.
		/// </summary>
		public void SetLeftRightPinForests(IForest<T> left, IForest<T> right)
		{
			lock(this)
			{
				SetPinForest(ref m_LeftPinForest, left);
				SetPinForest(ref m_RightPinForest, right);
				RaiseEvent(null);
			}
		}

		/// <summary>
		/// Each call appends an empty column and maps the type to its index. Calling twice with the
		/// same type leaves the earlier column in the list, but no type maps to it any more.
		/// </summary>
		public void AddColumn(BlockType bT)
		{
			List<T> c = new List<T>();
			m_Columns.Add(c);
			m_ColumnForBlock[bT] = m_Columns.Count-1;
		}

		#endregion

		#region constructor and calls from constructors

		/// <summary>
		/// Items in wVs that are not IArrangement are skipped. A null wVs leaves m_WorkingViews
		/// null, which turns working-view filtering off, while an empty sequence gives an empty set
		/// that no block or link passes.
		/// </summary>
		public HCSSignalChain(ISystemConfiguration sC, IEnumerable wVs)
		{
			SystemConfiguration = sC;
			if(wVs != null)
			{
				m_WorkingViews = new Set<IArrangement>();
				foreach(object o in wVs)
				{
					IArrangement wV = o as IArrangement;
					if(wV != null)
						m_WorkingViews.Add(wV);
				}
			}
			m_ExposedObjectsManager = new ExposedObjectsManager<T>();
			m_Columns = new List<List<T>>();
			m_ColumnForBlock = new ExtendedDictionary<BlockType, int>();
			m_ShowAllLinks = false;
		}

		/// <summary>
		/// Ties the BlockChanged subscription to exposure: exposing a block subscribes, unexposing
		/// unsubscribes, and disposal unexposes everything.
		/// </summary>
		public void RegisterWithExposedManager()
		{
			if(m_ExposedObjectsManager == null)
				return;
			m_ExposedObjectsManager.ExposeFunctor = new VoidFunctor<T>(RegisterWithNodeEvents);
			m_ExposedObjectsManager.UnExposeFunctor = new VoidFunctor<T>(UnregisterWithNodeEvents);
			DisposeEvent += new VoidFunctor<DisposableBase, EventArgs>(UnExposeAll);
		}

		/// <summary>
		/// The column filter is always checked; without working views every block in the listed
		/// columns passes.
		/// </summary>
		public bool BlockBelongsToSignalChain(IBlock block, IReadSet<int> columns)
		{
			if(m_WorkingViews == null)
				return columns == null || columns.IsIn(ColumnIndexForBlock(block));
			// check column
			int columnIndex = ColumnIndexForBlock(block);
			if(columns != null && !columns.IsIn(columnIndex))
				return false;

			// A block passes if any working view contains it; with views A and B, it is enough
			// that B holds the block.
			foreach(IArrangement wV in m_WorkingViews)
			{
				if(wV.Blocks.Contains(block))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Without working views every link passes; otherwise the link must appear in at least one
		/// view's Links.
		/// </summary>
		public bool LinkBelongsToSignalChain(ILink link)
		{
			if(m_WorkingViews == null)
				return true;
			foreach(IArrangement wV in m_WorkingViews)
			{
				if(wV.Links.Contains(link))
					return true;
			}
			return false;
		}

		#endregion

		#region methods on columns

		public void ClearAllBlocks()
		{
			lock(this)
			{
				foreach(List<T> bL in m_Columns)
					bL.Clear();
			}
		}

		public void ClearBlocksOfColumn(int i)
		{
			lock(this)
			{
				// Out-of-range indices are ignored rather than reported.
				if(i < 0 || i >= m_Columns.Count)
					return;
				m_Columns[i].Clear();
			}
		}

		public void FillWithArrangementBlocks()
		{
			FillColumnsWithBlocks(null);
		}

		/// <summary>
		/// With columns null, all columns are cleared and refilled. Otherwise only the listed
		/// columns are cleared, and the same set is passed to AddBlocksChecked, so blocks of
		/// unlisted columns are not added a second time.
		/// </summary>
		public void FillColumnsWithBlocks(IReadSet<int> columns)
		{
			lock(this)
			{
				if(columns != null)
				{
					foreach(int columnIndex in columns)
						ClearBlocksOfColumn(columnIndex);
				}
				else
					ClearAllBlocks();
				if(m_SystemConfiguration != null)
					AddBlocksChecked(m_SystemConfiguration.GetAllBlocks(), columns);
			}
		}

		public void AddBlock(IBlock block)
		{
			// No working-view or column check happens here; AddBlockChecked is the filtered path.
			ColumnListForBlock(block).Add((T)block);
		}

		public void AddBlockChecked(object obj, IReadSet<int> columns)
		{
			IBlock block = obj as IBlock;
			if(block != null && BlockBelongsToSignalChain(block, columns))
				AddBlock(block);
		}

		public void AddBlocksChecked(ICollection<IBlock> blocks, IReadSet<int> columns)
		{
			foreach(IBlock block in blocks)
				AddBlockChecked(block, columns);
		}

		#endregion

		#region private methods

		/// <summary>
		/// Combines two forests: one whose stored top nodes are the block's children in the given
		/// forest, and the given forest itself. The combined forest is returned in place of the
		/// plain pin forest.
		/// </summary>
		private IForest<T> ConstructForest(T block, IForest<T> forest)
		{
			StoreTopNodesEnumerableForestBase<T> tNF
				= new StoreTopNodesEnumerableForestBase<T>(forest.Children(block));

			CombineForestsForest<T> clgggF = new CombineForestsForest<T>();
			clgggF.AddForest(tNF);
			clgggF.AddForest(forest);

			return clgggF;
		}

		#endregion

		#region ISignalChain<T> Members

		/// <summary>
		/// Subscribes BlocksMoved on the block collection of each configuration component and
		/// ArrangementChanged on the configuration; UnregisterWithArrangementEvents removes exactly
		/// these subscriptions.
		/// </summary>
		public void RegisterWithArrangementEvents()
		{
            foreach (ISystemConfigurationComponent sCC in DataModel.SystemConfigurationComponents(m_SystemConfiguration))
				((IBlockCollectionEvents)m_SystemConfiguration.GetBlockCollection(sCC)).BlocksMoved += new EventHandler<BlocksMovedEventArgs>(BlocksMoved);
            ((ISystemConfigurationEvents)m_SystemConfiguration).ArrangementItemsChanged += new EventHandler<ArrangementItemsChangedEventArgs>(ArrangementChanged);
		}

		public void UnregisterWithArrangementEvents()
		{
            foreach (ISystemConfigurationComponent sCC in DataModel.SystemConfigurationComponents(m_SystemConfiguration))
				((IBlockCollectionEvents)m_SystemConfiguration.GetBlockCollection(sCC)).BlocksMoved -= new EventHandler<BlocksMovedEventArgs>(BlocksMoved);
            ((ISystemConfigurationEvents)m_SystemConfiguration).ArrangementItemsChanged -= new EventHandler<ArrangementItemsChangedEventArgs>(ArrangementChanged);
		}

		public void UnregisterWithArrangementEvents(object sender, EventArgs e)
		{
			UnregisterWithArrangementEvents();
		}

		/// <summary>
		/// Each exposed block adds one more BlockChanged subscription on the configuration, and
		/// each unexpose removes one.
		/// </summary>
		public void RegisterWithNodeEvents(T t)
		{
			if(t is IBlock)
				((ISystemConfigurationEvents)SystemConfiguration).BlockChanged += new EventHandler<BlockChangedEventArgs>(BlockChanged);
		}

		public void UnregisterWithNodeEvents(T t)
		{
			if(t is IBlock)
				((ISystemConfigurationEvents)SystemConfiguration).BlockChanged -= new EventHandler<BlockChangedEventArgs>(BlockChanged);
		}

		public void UnExposeAll(DisposableBase dB, EventArgs e)
		{
			m_ExposedObjectsManager.UnExposeAll();
		}

		/// <summary>
		/// Changes to arrangements outside the working views are ignored; with no working views,
		/// every arrangement change is handled.
		/// </summary>
		public void ArrangementChanged(object sender, EventArgs e)
		{
			ArrangementItemsChangedEventArgs aICEA = e as ArrangementItemsChangedEventArgs;
			if(aICEA != null && m_WorkingViews != null && !m_WorkingViews.IsIn(aICEA.Arrangement))
				return;

			bool refill = false;
			SimpleSignalChainChangedEventArgs<T> sCEA = new SimpleSignalChainChangedEventArgs<T>(true);
			ICollection<IPort> pC = null;
            // in Arrangements, Added added and Removed removed
            if (aICEA.AddedPorts != null && aICEA.AddedPorts.Count > 0)
                pC = aICEA.AddedPorts;
            // When both lists are non-empty, the removed ports win, so only their columns are
            // marked.
            if (aICEA.RemovedPorts != null && aICEA.RemovedPorts.Count > 0)
                pC = aICEA.RemovedPorts;
            if (pC != null && pC.Count > 0)
			{
				refill = true;
				// Marks the column of each changed port's main block. Ports on two Application
				// blocks and one Platform block mark columns 1 and 2, once each.
				ExtendedDictionaryBiDir<int, bool> cC = new ExtendedDictionaryBiDir<int, bool>();
				foreach(IPort change in pC)
					cC[ColumnIndexForBlock(change.MainBlock)] = true;
				sCEA.SetBlocksOfColumnChanged(cC);
			}
			// The refill and the event run on a new thread, so this handler returns before
			// listeners see the change.
			Thread t = new Thread(delegate()
                {
                    if (refill)
                        FillWithArrangementBlocks();
                    RaiseEvent(sCEA);
                });
            t.Start();
		}

		/// <summary>
		/// Marks every column holding a moved block, refills just those columns on the calling
		/// thread, then raises an event naming them.
		/// </summary>
		public void BlocksMoved(object sender, BlocksMovedEventArgs e)
		{
			SimpleSignalChainChangedEventArgs<T> sCEA = new SimpleSignalChainChangedEventArgs<T>(true);
			ExtendedDictionaryBiDir<int, bool> cC = new ExtendedDictionaryBiDir<int, bool>();
			foreach(IBlock change in e.MovedBlocks)
				cC[ColumnIndexForBlock(change)] = true;
			Set<int> recheck = new Set<int>();
			// Collects the column indices that were marked true, which is every marked column.
			recheck.Add(cC.GetRelatedBackward(true));
			FillColumnsWithBlocks(recheck);
			sCEA.SetBlocksOfColumnChanged(cC);
			RaiseEvent(sCEA);
		}

		/// <summary>
		/// Only block senders are handled. The event marks that block's pins and their children as
		/// changed, and it is raised on a new thread.
		/// </summary>
		public void BlockChanged(object sender, EventArgs e)
		{
			IBlock block = sender as IBlock;
			if(block == null)
				return;
			SimpleSignalChainChangedEventArgs<T> sCEA = new SimpleSignalChainChangedEventArgs<T>(true);
			ExtendedDictionaryBiDir<T, bool> eDBD2 = new ExtendedDictionaryBiDir<T, bool>();
			eDBD2[(T)block] = true;
			sCEA.SetChildrenOfPinsChanged(eDBD2);
			sCEA.SetPinsOfBlocksChanged(eDBD2);
			Thread t = new Thread(delegate()
                {
                    RaiseEvent(sCEA);
                });
			t.Start();
		}

		/// <summary>
		/// Any change in the left or right pin forest is passed on as a change with no detail.
		/// </summary>
		private void PinForestChangedEventHandler(object sender, ForestChangedEventArgs<T> e)
		{
			RaiseEvent(null);
		}


		/// <summary>
		/// Returns a copy taken under the lock, so callers can enumerate while columns are
		/// refilled; an index out of range throws from the list indexer.
		/// </summary>
		public IEnumerable<T> BlocksOfColumn(int c)
		{
			lock(this)
			{
				return new List<T>(m_Columns[c]);
			}
		}

		public IEnumerable<IEnumerable<T>> BlocksOfColumn(IEnumerable<int> eN)
		{
			List<IEnumerable<T>> r = new List<IEnumerable<T>>();
			foreach(int p in eN)
				r.Add(BlocksOfColumn(p));
			return r;
		}

		/// <summary>
		/// Non-ports and ports without links yield an empty sequence. With ShowAllLinks every link
		/// is returned; otherwise only links found in some working view.
		/// </summary>
		public IEnumerable<T> ConnectionsOfPin(T p)
		{
			IPort port = p as IPort;
			if(port == null)
				return new EmptyEnumerable<T>();
			IEnumerable eN = port.Links;
			if(eN == null)
				return new EmptyEnumerable<T>();

			if(ShowAllLinks)
				return WrapTypelessEnumerable<T>.Create(eN);

			List<T> list = new List<T>();
			foreach(T link in eN)
			{
				if(LinkBelongsToSignalChain(link as ILink))
					list.Add(link);
			}
			return list;
		}

		public IEnumerable<IEnumerable<T>> ConnectionsOfPin(IEnumerable<T> eN)
		{
			List<IEnumerable<T>> r = new List<IEnumerable<T>>();
			foreach(T p in eN)
				r.Add(ConnectionsOfPin((T)p));
			return r;
		}

		/// <summary>
		/// An assigned LeftPinForest takes precedence. Otherwise the block is exposed, which
		/// subscribes its change event once registered, and its hierarchy is built with the flag
		/// pair opposite to RightPinsOfBlock.
		/// </summary>
		public IForest<T> LeftPinsOfBlock(T b)
		{
			IForest<T> f = LeftPinForest;
			if(f != null)
				return ConstructForest(b, f);
			ExposeObject(b);
			return ForestCreator.BlockSubBlockPortHierarchy<T>(b as ISubBlock, false, true, m_ExposedObjectsManager);
		}

		public IEnumerable<IForest<T>> LeftPinsOfBlock(IEnumerable<T> eN)
		{
			List<IForest<T>> r = new List<IForest<T>>();
			foreach(T p in eN)
				r.Add(LeftPinsOfBlock(p));
			return r;
		}

		public int NumberOfColumns
		{
			get {return m_Columns.Count;}
		}

		/// <summary>
		/// Non-links give an empty sequence; a link gives exactly two entries, its inner port and
		/// then its outer port.
		/// </summary>
		public IEnumerable<T> PinsOfConnection(T cnct)
		{
			ILink iL = cnct as ILink;
			if(iL == null)
				return new EmptyEnumerable<T>();
			return new List<T>() {(T)iL.InnerPort, (T)iL.OuterPort};
		}

		public IEnumerable<IEnumerable<T>> PinsOfConnection(IEnumerable<T> eN)
		{
			List<IEnumerable<T>> r = new List<IEnumerable<T>>();
			foreach(T p in eN)
				r.Add(PinsOfConnection((T)p));
			return r;
		}

		public IForest<T> RightPinsOfBlock(T b)
		{
			IForest<T> f = RightPinForest;
			if(f != null)
				return ConstructForest(b, f);
			ExposeObject(b);
			return ForestCreator.BlockSubBlockPortHierarchy<T>(b as ISubBlock, true, false, m_ExposedObjectsManager);
		}

		public IEnumerable<IForest<T>> RightPinsOfBlock(IEnumerable<T> eN)
		{
			List<IForest<T>> r = new List<IForest<T>>();
			foreach(T p in eN)
				r.Add(RightPinsOfBlock(p));
			return r;
		}

		public IFunction<T, IPinDirection> PinDirectionFunction
		{
			get{return m_PinDirectionFunction;}
			set
			{m_PinDirectionFunction = value;}
		}

		#region variables + methods for the changed event

		/// <summary>
		/// Holds the Changed subscribers; RaiseEvent notifies them through it with this chain as
		/// the sender.
		/// </summary>
		private EventWrapper<ISignalChain<T>, SignalChainChangedEventArgs<T> > m_Changed;
		public event VoidFunctor< ISignalChain<T>, SignalChainChangedEventArgs<T> > Changed
		{
			add{m_Changed.Event += value;}
			remove{m_Changed.Event -= value;}
		}

		public void RaiseEvent(SignalChainChangedEventArgs<T> eA)
		{
			m_Changed.RaiseEvent(this, eA);
		}

		#endregion

		#endregion
		#region data members

		private IForest<T> m_LeftPinForest;
		private IForest<T> m_RightPinForest;
		private ExposedObjectsManager<T> m_ExposedObjectsManager;
		/// <summary>
		/// Indexed in the order of AddColumn calls; m_ColumnForBlock maps each block type to an
		/// index in this list.
		/// </summary>
		private List<List<T> > m_Columns;
		private ExtendedDictionary<BlockType, int> m_ColumnForBlock;
		private bool m_ShowAllLinks;
		private IFunction<T, IPinDirection> m_PinDirectionFunction;

		#endregion

		#region Overrides

		/// <summary>
		/// Setting both forests to null through the properties unsubscribes from them, releases
		/// them through SetPinForest and raises one Changed event each, before base disposal runs.
		/// </summary>
		public override void Dispose()
		{
			this.LeftPinForest = null;
			this.RightPinForest = null;

			base.Dispose();
		}

		#endregion

	}
}
