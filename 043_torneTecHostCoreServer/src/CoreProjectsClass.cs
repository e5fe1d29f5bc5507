/*
 * A COM collection of projects: Create adds a project with a given name and path, and Open adds
 * one read from an XML file. Item and Remove forward to the base collection under the interface's
 * typed signatures.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	[Guid("F0BE523C-AFC0-452B-9251-C5B37654B876")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ICoreProjects))]
	[ProgId("torneTecCore.CoreProjects")]
	[TypeLibType((short)2)]
	[ComVisible(true)]
	public class CoreProjectsClass : CoreNamedBaseCollection<ICoreProject>, ICoreProjects
	{
		public CoreProjectsClass()
			: base(null, 23)
		{
		}

		#region ICoreProjects Members

		public ICoreProject Create(
			string name,
			string path
			)
		{
			lock (this.CriticalSection)
			{
				CoreProjectClass newProject = new CoreProjectClass();
				newProject.Name = name;
				newProject.Path = path;

				Add(newProject);

				return newProject;
			}
		}

		public ICoreProject Open(
			string path
			)
		{
			lock (this.CriticalSection)
			{
				// Constructing a project loads its applications assembly; a failure there, or in
				// opening or reading the file, throws before Add, so nothing is added.
				CoreProjectClass newProject = new CoreProjectClass();

				if (newProject != null)
				{
					Serialization.IXmlSerializer serializer = new Serialization.XmlSerializer();
					using (System.IO.StreamReader reader = new System.IO.StreamReader(path))
					{
						ICoreSerializeNode rootNode = serializer.Read(reader);
						ICoreSerialize xmlNode = (ICoreSerialize)newProject;
						// A root with another name is skipped, yet the project is still added with
						// its constructor defaults; Path is never set from the file name here.
						if (rootNode.Name == "Project")
							xmlNode.Read(rootNode);
					}
				}

				Add(newProject);

				return newProject;
			}
		}

		ICoreProject ICoreProjects.Item(object Index)
		{
			return base.Item(Index);
		}

		void ICoreProjects.Remove(object Index)
		{
			base.Remove(Index);
		}

		#endregion
	}
}
