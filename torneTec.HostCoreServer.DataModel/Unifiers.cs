/*
 * Gives the consistent and the working data model one shared set of read calls, so generic code
 * can walk either model through IUnify. Each unifier is a stateless struct that casts the element
 * to its value or node interface. A missing element or the wrong kind yields null or false rather
 * than an exception. The exceptions are GetValue with a path, which throws KeyNotFoundException,
 * and GetCollection, whose direct cast fails on a value. The two structs differ only in
 * GetConsistent: the consistent one returns its input, and the working one follows
 * ConsistentElement back to the consistent model.
 */
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DataModel
{
    /// <summary>
    /// Reads consistent and working elements through one set of calls, so that code (the
    /// translators) can be written once for both models.
    /// </summary>
    public interface IUnify<Element> where Element : class
    {
        string GetName(Element element);

        string GetUnit(Element element);

        /// <summary>Gets the value of a value element; null for a node.</summary>
        object GetValue(Element element);

        /// <summary>Gets the element at <paramref name="path"/> below <paramref name="start"/>; throws if there is none.</summary>
        object GetValue(Element start, string path);

        IRange GetRange(Element element);

        Element GetParent(Element element);

        Element GetRoot(Element element);

        /// <summary>Finds the element at <paramref name="path"/>; <paramref name="target"/> is left as it was if there is none.</summary>
        bool TryGetElement(Element start, string path, ref Element target);

        /// <summary>Finds the value element at <paramref name="path"/>; null if there is none.</summary>
        bool TryGetValue(Element start, string path, out Element value);

        /// <summary>Gets the children of a node element.</summary>
        INamedElementCollection<Element> GetCollection(Element element);

        /// <summary>Gets the consistent element behind the element.</summary>
        IConsistentElement GetConsistent(Element element);
    }

    public struct ConsistentUnifier : IUnify<IConsistentElement>
    {
        public string GetName(IConsistentElement element)
        {
            return element?.Name;
        }

        public string GetUnit(IConsistentElement element)
        {
            // A node or a null element is not an IConsistentValue, so unit, value and range all
            // come back null for them.
            return (element as IConsistentValue)?.Unit;
        }

        public object GetValue(IConsistentElement element)
        {
            return (element as IConsistentValue)?.Value;
        }

        public object GetValue(IConsistentElement start, string path)
        {
            // The lookup writes target only when it succeeds. A start that is not a node makes it
            // return false, so this call throws instead of returning null.
            IConsistentElement target = null;
            if (!TryGetElement(start, path, ref target))
            {
                // GetName tolerates a null start, so the message is still built for it.
                throw new KeyNotFoundException("No element '" + path + "' below '" + GetName(start) + "'.");
            }

            return target;
        }

        public IRange GetRange(IConsistentElement element)
        {
            return (element as IConsistentValue)?.Range;
        }

        public IConsistentElement GetParent(IConsistentElement element)
        {
            return element?.Parent;
        }

        public IConsistentElement GetRoot(IConsistentElement element)
        {
            // When Root is null, the element itself is returned, so a null element gives null.
            return (IConsistentElement)element?.Root ?? element;
        }

        public bool TryGetElement(IConsistentElement start, string path, ref IConsistentElement target)
        {
            // The pattern fails for a value or a null start. Target is assigned only on success,
            // which keeps the interface's rule that it is left as it was when nothing is found.
            if (start is IConsistentNode node && node.TryGetElement(path, out IConsistentElement found))
            {
                target = found;
                return true;
            }

            return false;
        }

        public bool TryGetValue(IConsistentElement start, string path, out IConsistentElement value)
        {
            IConsistentValue found = null;
            // The && short-circuits for a start that is not a node, so node.TryGetValue is never
            // called and the preset null is what reaches the out parameter.
            bool result = start is IConsistentNode node && node.TryGetValue(path, out found);
            value = found;
            return result;
        }

        public INamedElementCollection<IConsistentElement> GetCollection(IConsistentElement element)
        {
            // The direct cast throws InvalidCastException for a value element, while a null
            // element passes through as null.
            return (IConsistentNode)element;
        }

        public IConsistentElement GetConsistent(IConsistentElement element)
        {
            return element;
        }
    }

    /// <summary>
    /// Mirrors ConsistentUnifier member for member, but over the working interfaces.
    /// </summary>
    public struct WorkingUnifier : IUnify<IWorkingElement>
    {
        public string GetName(IWorkingElement element)
        {
            return element?.Name;
        }

        public string GetUnit(IWorkingElement element)
        {
            return (element as IWorkingValue)?.Unit;
        }

        public object GetValue(IWorkingElement element)
        {
            return (element as IWorkingValue)?.Value;
        }

        public object GetValue(IWorkingElement start, string path)
        {
            IWorkingElement target = null;
            if (!TryGetElement(start, path, ref target))
            {
                throw new KeyNotFoundException("No element '" + path + "' below '" + GetName(start) + "'.");
            }

            return target;
        }

        public IRange GetRange(IWorkingElement element)
        {
            return (element as IWorkingValue)?.Range;
        }

        public IWorkingElement GetParent(IWorkingElement element)
        {
            return element?.Parent;
        }

        public IWorkingElement GetRoot(IWorkingElement element)
        {
            // WorkingElement.Root walks up the parents and returns null for a parentless value,
            // which is not a node; the fallback then returns that value itself.
            return (IWorkingElement)element?.Root ?? element;
        }

        public bool TryGetElement(IWorkingElement start, string path, ref IWorkingElement target)
        {
            if (start is IWorkingNode node && node.TryGetElement(path, out IWorkingElement found))
            {
                target = found;
                return true;
            }

            return false;
        }

        public bool TryGetValue(IWorkingElement start, string path, out IWorkingElement value)
        {
            IWorkingValue found = null;
            // As in the consistent version, a non-node start leaves the out value null and returns
            // false.
            bool result = start is IWorkingNode node && node.TryGetValue(path, out found);
            value = found;
            return result;
        }

        public INamedElementCollection<IWorkingElement> GetCollection(IWorkingElement element)
        {
            return (IWorkingNode)element;
        }

        public IConsistentElement GetConsistent(IWorkingElement element)
        {
            // Maps a working element back to the consistent element it shows, which lets code
            // written against IUnify reach the consistent model from either side.
            return element?.ConsistentElement;
        }
    }
}
