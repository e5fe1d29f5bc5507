/*
 * Holds a project's name, path and applications, and saves it to or loads it from an XML file. The
 * constructor gets the applications collection from a separate assembly and sets this project as
 * its parent. Save builds a "Project" node through Write, and Load hands the parsed root to Read,
 * which recreates each application from a child node. Every member takes the same CriticalSection
 * lock, which is reentrant, so Load and Save can call Read and Write while holding it.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.ApplicationFrame;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Summary description for CoreProject.
	/// </summary>
	[Guid("E7317063-15E5-44FB-B9D1-CEC04FEC66E2")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ICoreProject))]
	[ProgId("torneTecCore.CoreProject")]
	[TypeLibType((short)2)]
	[ComVisible(true)]
	public class CoreProjectClass : CoreLabeledBaseObject, ICoreProject, ICoreSerialize
	{
		/// <summary>
		/// Kept only in memory: Write does not store it and Read does not set it.
		/// </summary>
		private string path = null;
		private ICoreApplications applications = null;

		public CoreProjectClass()
			: base(null, 24, "Project", "Project", "")
		{
			lock (this.CriticalSection)
			{
				string file = "torneTec.Hcs.ApplicationFrame.CoreApplicationManagement.dll";
				string className = "torneTec.HostCoreServer.ApplicationFrame.CoreApplicationsClass";
				// If no object comes back, construction fails with ArgumentNullException, so a
				// project never exists without an applications collection.
				applications = AssemblyLoader.CreateObjectFromAssembly<ICoreApplications>(className, file);
				if (applications != null)
					((ICoreBaseObjectInternal)applications).Parent = this;
				else
					throw new ArgumentNullException();
			}
		}


		#region ICoreProject Members

		public string Path
		{
			get
			{
				lock (this.CriticalSection)
				{
					return this.path;
				}
			}
			set
			{
				lock (this.CriticalSection)
				{
					this.path = value;
				}
			}
		}

		public ICoreApplications Applications
		{
			get
			{
				lock (this.CriticalSection)
				{
					return this.applications;
				}
			}
		}

		/// <summary>
		/// Unlike CoreProjectsClass.Open, this does not check the root node's name, and
		/// applications already in the collection are not removed before the file's ones are
		/// created.
		/// </summary>
		public void Load(string filename)
		{
			lock (CriticalSection)
			{
				Serialization.IXmlSerializer serializer = new Serialization.XmlSerializer();
				using (System.IO.StreamReader reader = new System.IO.StreamReader(filename))
					Read(serializer.Read(reader));
			}
		}

		public void Save(string filename)
		{
			lock (CriticalSection)
			{
				Serialization.IXmlSerializer serializer = new Serialization.XmlSerializer();
				ICoreSerializeNode rootNode = new CoreSerializeNodeClass("Project");
				// The tree is filled before the file is opened, so a failure in Write leaves an
				// existing file untouched; the StreamWriter then overwrites the whole file.
				this.Write(rootNode);
				using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filename))
					serializer.Write(writer, rootNode);
			}
		}

		#endregion

		#region ICoreSerialize Members

		public void Read(ICoreSerializeNode node)
		{
			lock (this.CriticalSection)
			{
				ICoreSerializeAttribute nameAttr = node.Attributes.Item("Name");
				this.Name = nameAttr.Value.ToString();

				// Each child node becomes one application, created through the applications collection
				// with the name and the system configuration's type that Write wrote; a name given
				// twice gives the collection's duplicate-name error.
				foreach (ICoreSerializeNode n in node.Nodes)
				{
					ICoreApplication app = this.applications.Create(n.Attributes.Item("Name").Value, n.Nodes.Item(0).Attributes.Item("type").Value);
					((ICoreSerialize)app).Read(n);
				}
			}
		}

		public void Write(ICoreSerializeNode node)
		{
			lock (this.CriticalSection)
			{
				// The Name attribute and one child node per application, as Read takes them back.
				node.Attributes.Create("Name").Value = this.Name;

				foreach (ICoreApplication app in this.applications)
				{
					((ICoreSerialize)app).Write(node.Nodes.Create("Application"));
				}
			}
		}

		#endregion
	}
};
