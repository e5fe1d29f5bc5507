/*
 * Tests parent and root lookup in CoreNamedBaseObject and name and index lookup in
 * CoreNamedBaseCollection, using the minimal subclasses Node and Nodes. Node only passes on its
 * constructor arguments, and Nodes fixes the collection's type value at 1.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer;
using Xunit;

namespace Security.Tests
{
    public class Part003Tests
    {
        private class Node : CoreNamedBaseObject, ICoreNamedBaseObject
        {
            public Node(ICoreBaseObject parent, int type, string name) : base(parent, type, name) { }
        }

        private class Nodes : CoreNamedBaseCollection<Node>
        {
            public Nodes(ICoreBaseObject parent) : base(parent, 1) { }
        }

        [Fact]
        public void ChildFindsTheRootThroughItsParent()
        {
            // The root's RootObject is itself because its type is otRoot. The child reaches it
            // through Parent, and a parentless node of another type has no root.
            Node root = new Node(null, GlobalConstants.otRoot, "root");
            Node child = new Node(root, 5, "child");
            Assert.Same(root, root.RootObject);
            Assert.Same(root, child.Parent);
            Assert.Same(root, child.RootObject);
            Assert.Null(new Node(null, 5, "lonely").RootObject);
        }

        [Fact]
        public void NamedCollectionFindsByNameAndIndexAndRefusesBadKeys()
        {
            Node root = new Node(null, GlobalConstants.otRoot, "root");
            Nodes nodes = new Nodes(root);
            // Nodes are added without a parent; the collection gives them its own parent, as the
            // assert on "a" shows.
            nodes.Add(new Node(null, 5, "a"));
            nodes.Add(new Node(null, 5, "b"));
            Assert.Equal(2, nodes.Count);
            Assert.Equal("b", nodes.Item("b").Name);
            Assert.Same(root, nodes.Item("a").Parent);
            // Either name is accepted, so no order is assumed for index 1.
            Assert.Contains(nodes.Item(1).Name, new[] { "a", "b" });
            Assert.Equal((int)GlobalConstants.ObjectAvailable.oaYes, nodes.IsAvailable("a"));
            Assert.Equal((int)GlobalConstants.ObjectAvailable.oaNo, nodes.IsAvailable("x"));
            Assert.Equal(2, ((string[])nodes.Names).Length);
            Assert.Throws<KeyNotFoundException>(() => nodes.Item("zz"));
            // Item takes an object key; the non-integer 1.5 is rejected as out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => nodes.Item(1.5));
            // A second item named "a" is refused.
            Assert.Throws<ArgumentException>(() => nodes.Add(new Node(null, 5, "a")));
            nodes.Remove("a");
            Assert.Equal(1, nodes.Count);
        }

        [Fact]
        public void AnItemRenamedAfterAddingIsRemovedByObject()
        {
            Nodes nodes = new Nodes(new Node(null, GlobalConstants.otRoot, "root"));
            Node a = new Node(null, 5, "a");
            nodes.Add(a);
            nodes.Add(new Node(null, 5, "b"));
            // After the rename two items are called "b". RemoveObject removes by reference, so
            // only the original "b" is left.
            a.Name = "b";
            nodes.RemoveObject(a);
            Assert.Equal(1, nodes.Count);
            Assert.Equal("b", nodes.Item("b").Name);
            Assert.NotSame(a, nodes.Item("b"));
        }
    }
}
