using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>
    /// Keeps the objects a view has shown (exposed): ExposeFunctor runs once for each object when it
    /// is first exposed, UnExposeFunctor for each exposed object when all are unexposed.
    /// </summary>
    public class ExposedObjectsManager<T>
    {
        private readonly List<T> m_Exposed = new List<T>();
        private readonly HashSet<T> m_ExposedSet = new HashSet<T>();

        public VoidFunctor<T> ExposeFunctor { get; set; }

        public VoidFunctor<T> UnExposeFunctor { get; set; }

        public void Expose(T t)
        {
            if (t == null || !m_ExposedSet.Add(t))
            {
                return;
            }
            m_Exposed.Add(t);
            if (ExposeFunctor != null)
            {
                ExposeFunctor(t);
            }
        }

        public void UnExposeAll()
        {
            List<T> exposed = new List<T>(m_Exposed);
            m_Exposed.Clear();
            m_ExposedSet.Clear();
            if (UnExposeFunctor != null)
            {
                foreach (T t in exposed)
                {
                    UnExposeFunctor(t);
                }
            }
        }
    }
}
