/*
 * Supplies an icon or bitmap for a data-model element, for use as an image property. On the first
 * Apply it fills a static map from type-name keys to images wrapped with a Magenta attribute.
 * Apply then tests the element against interfaces in a fixed order: signal chain elements, pins,
 * tree items and channel requests first ask the system configuration for a translated image. Tree
 * items, blocks, ports, arrangements and arrangement groups fall back to a key built from their
 * type, which GetItem looks up with a "_Plugin" suffix. IconAsImage decides whether the wrapper or
 * the bare image is returned.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;



using System.Drawing;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Types;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

using torneTec.HostCoreServer.Translation;
using torneTec.HostCoreServer.Translation.Translators;

using torneTec.HostCoreServer.Modeling;
using torneTec.HostCoreServer.DataModelComponentSpecific.TestEntity;
using torneTec.HostCoreServer.DataModelComponentSpecific.Validation;

using torneTec.HostCoreServer.DataModelComponentSpecific.HardwareManager;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.Common.Foundation.GUIDataStructures.Images;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
namespace torneTec.ConfigurationDesk.HCSAccess.Property {
	/// <summary>
	/// <para>The TypeIconFunctor class. It generates an Icon or an Bitmap for an object.</para>
	/// </summary>
	/// <typeparam name="T">The type of the object, for which the functor is implemented.</typeparam>
	public class TypeIconFunctor<T>: DisposableBase {
		/// <summary>
		/// Every map entry goes through here, so all stored values are SimpleAttributedImage
		/// objects carrying Magenta, which GetItem relies on when it unwraps.
		/// </summary>
		private object WrapImage(System.Drawing.Image img) {
			return new SimpleAttributedImage(img, System.Drawing.Color.Magenta);
		}

		/// <summary>
		/// Stores one shared wrapper under the bare name and both suffixed keys, so "Rack" yields
		/// the same object whatever suffix is asked for.
		/// </summary>
		private void AddToStringImageMap(string name, System.Drawing.Image img) {
			object elem = WrapImage(img);
			m_StringImageMap[name + "_Plugin"] = elem;
			m_StringImageMap[name + "_NoPlugin"] = elem;
			m_StringImageMap[name] = elem;
		}

		/// <summary>
		/// Registers distinct images per suffix and no bare key; since GetItem always appends
		/// "_Plugin", "Board" resolves to Image_Unit, not Image_NoPlugin.
		/// </summary>
		private void AddToStringImageMap(string name, Image noPlugInImg, Image plugInImg) {
			m_StringImageMap[name + "_NoPlugin"] = WrapImage(noPlugInImg);
			m_StringImageMap[name + "_Plugin"] = WrapImage(plugInImg);
		}
		private void AddToStringImageMap(string name, Image noPlugInImg, Image plugInImg, Image removableImg) {
			m_StringImageMap[name + "_NoPlugin"] = WrapImage(noPlugInImg);
			m_StringImageMap[name + "_Plugin"] = WrapImage(plugInImg);
			m_StringImageMap[name + "_Removable"] = WrapImage(removableImg);
		}

		/// <summary>
		/// Static in a generic class, so each closed type T gets its own map, filled on the first
		/// Apply for that T and then shared by all its instances.
		/// </summary>
		private static ExtendedDictionary<string, object> m_StringImageMap;

		private void InitStringImageMap() {

			// The null test makes filling happen once per T; later calls find the map built and
			// add nothing.
			if (m_StringImageMap == null) {
				m_StringImageMap = new torneTec.Common.Foundation.BasicDataStructures.Containers.ExtendedDictionary<string, object>();

				AddToStringImageMap("System", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_System);
				AddToStringImageMap("Rack", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_Stack);

				AddToStringImageMap("Board", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NoPlugin, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_Unit);

				AddToStringImageMap("PS", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NoPlugin, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_PSModule, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NonTraceable);
				AddToStringImageMap("SC", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NoPlugin, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_SCModule, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NonTraceable);
				AddToStringImageMap("MC", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NoPlugin, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_MPCModule);
				AddToStringImageMap("TRX", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NoPlugin, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_TRXModule, torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_NonTraceable);




				AddToStringImageMap("ResteRampe", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Image_GhostBlocks);

				AddToStringImageMap("Subsystem", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.SubsystemItem);

				AddToStringImageMap("DataInportModelBlock", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.DataInportBlock);

				AddToStringImageMap("DataOutportModelBlock", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.DataOutportBlock);

				AddToStringImageMap("TriggerEventBlock", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.TriggerEventPortBlock);

				AddToStringImageMap("Folder", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.Folder_svg_16x16);
				AddToStringImageMap("FunctionBlockType", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.IOFunctionBlock_svg_16x16);
				AddToStringImageMap("FunctionBlock", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.IOFunctionBlock_Instance_svg_16x16);

				AddToStringImageMap("ModelRoot", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.ModelItem);

				AddToStringImageMap("ConfigurationPortBlock", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.ConfigurationPortBlock);
				AddToStringImageMap("Global", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.icoGlobalWV);
				AddToStringImageMap("NormalWV", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.icoNormalWV);
				AddToStringImageMap("ArrangmentGroup", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.icoWVGroup);
				AddToStringImageMap("Default", torneTec.ConfigurationDesk.HCSAccess.Property.Properties.Resources.defaultImage);
			}
		}

		/// <summary>
		/// When true, GetItem returns the inner Image instead of the SimpleAttributedImage wrapper;
		/// the constructor starts it as false.
		/// </summary>
		private bool m_IconAsImage;
		public bool IconAsImage {
			get {
				return m_IconAsImage;
			}

			set {
				m_IconAsImage = value;
			}
		}

		public TypeIconFunctor() {
			IconAsImage = false;
		}

		/// <summary>
		/// Any exception from the translation is swallowed and yields null, so callers only need to
		/// test the result type.
		/// </summary>
		private object Translate(object t) {
			object itemImg = null;

			try {
				// The translation context is always "en-US"; the image property is requested, not
				// a text.
				itemImg = DataModel.RelevantSingleSystemConfiguration.GetTranslation(t, torneTec.HostCoreServer.Translation.TranslatorFactory.CreateTranslationContext("en-US"), TranslatableProperty.Image);
			} catch {
				// no exception handling
			}

			return itemImg;
		}

		/// <summary>
		/// Interfaces are tested in order and the first match that returns decides, so an element
		/// implementing several is handled by the earliest branch. Returns null if none match.
		/// </summary>
		public object Apply(T t) {
			InitStringImageMap();

			// Signal chain elements and pins use a translated Bitmap when there is one; otherwise
			// control falls through to the later checks rather than returning.
			torneTec.HostCoreServer.SystemConfiguration.ISignalChainElement sc = t as torneTec.HostCoreServer.SystemConfiguration.ISignalChainElement;
			if (sc != null) {
				object itemImg = null;

				try {
					itemImg = DataModel.RelevantSingleSystemConfiguration.GetTranslation(sc, torneTec.HostCoreServer.Translation.TranslatorFactory.CreateTranslationContext("en-US"), TranslatableProperty.Image);
				} catch {
					// no exception handling
				}

				// A translation that is null or not a Bitmap is ignored here.
				Bitmap bmp = itemImg as Bitmap;
				if (bmp != null) {
					return bmp;
				}
			}


			torneTec.HostCoreServer.SystemConfiguration.IPin pin = t as torneTec.HostCoreServer.SystemConfiguration.IPin;
			if (pin != null) {
				object itemImg = null;

				try {
					itemImg = DataModel.RelevantSingleSystemConfiguration.GetTranslation(pin, torneTec.HostCoreServer.Translation.TranslatorFactory.CreateTranslationContext("en-US"), TranslatableProperty.Image);
				} catch {
					// no exception handling
				}

				Bitmap bmp = itemImg as Bitmap;
				if (bmp != null) {
					return bmp;
				}
			}

			// Tree items prefer a translated Bitmap and otherwise always return a map entry keyed
			// by TreeItemType, so this branch never falls through.
			torneTec.HostCoreServer.SystemConfiguration.ITreeItem ti = t as torneTec.HostCoreServer.SystemConfiguration.ITreeItem;
			if (ti != null) {
				Bitmap itemImg = Translate(t) as Bitmap;
				if (itemImg != null) {
					return itemImg;
				}

				string itemType = ti.TreeItemType;
				return GetItem(itemType);
			}

			// A block uses its tree item's type when it has one, else the name of its BlockType;
			// e.g. a block with no tree item looks up BlockType.ToString() + "_Plugin".
			torneTec.HostCoreServer.SystemConfiguration.IBlock b = t as torneTec.HostCoreServer.SystemConfiguration.IBlock;
			if (b != null) {
				string itemType;
				if (b.TreeItem != null) {
					itemType = b.TreeItem.TreeItemType;
				} else {
					itemType = b.BlockType.ToString();
				}

				return GetItem(itemType);
			}

			// The key is the main block's Component name plus "Port", then "_Plugin" is added by
			// GetItem.
			torneTec.HostCoreServer.SystemConfiguration.IPort p = t as torneTec.HostCoreServer.SystemConfiguration.IPort;
			if (p != null) {
				string itemType = (p.MainBlock.Component.ToString() + "Port");
				return GetItem(itemType);
			}



			// Channel requests return the raw translation result, which may be null or not a
			// Bitmap, and skip the map and IconAsImage.
			torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement.IChannelRequest cr = t as torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement.IChannelRequest;
			if (cr != null) {
				return Translate(cr);
			}


			torneTec.HostCoreServer.SystemConfiguration.IArrangement arrang = t as torneTec.HostCoreServer.SystemConfiguration.IArrangement;
			if (arrang != null) {
				string itemType = "NormalWV";
				// Only a root arrangement (no parent) whose name equals the global working view
				// name uses that name as its key; all others use "NormalWV".
				if (DataModel.GlobalWorkingViewName == arrang.Name && arrang.Parent == null) {
					itemType = DataModel.GlobalWorkingViewName;
				}
				return GetItem(itemType);
			}

			torneTec.HostCoreServer.SystemConfiguration.IArrangementGroup arrangGroup = t as torneTec.HostCoreServer.SystemConfiguration.IArrangementGroup;
			if (arrangGroup != null) {
				return GetItem("ArrangmentGroup");
			}

			return null;
		}

		/// <summary>
		/// Always reports the image type, whatever the element.
		/// </summary>
		public IType ValueType(T t) {
			return ITypeServicePoint.imageType;
		}

		/// <summary>
		/// Turns a type key into a map entry: for "Rack" it reads "Rack_Plugin", and if that gives
		/// null it takes the "Default" entry instead.
		/// </summary>
		private object GetItem(string itemType) {
			itemType = itemType + "_Plugin";
			object elem = m_StringImageMap[itemType];
			if (elem == null) {
				elem = m_StringImageMap["Default"];
			}

			// Unwraps only SimpleAttributedImage values; as all entries are wrapped, IconAsImage
			// true returns the bare Image.
			if ((m_IconAsImage) && (elem is SimpleAttributedImage)) {
				elem = (elem as SimpleAttributedImage).Image;
			}

			return elem;
		}
	}
}
