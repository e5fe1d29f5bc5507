/*
 * Checks the default solution built by Initializer.Init and by SolutionCreator, one test per
 * aspect. Each solution holds a transaction, a data access and a conversion aspect, and each
 * aspect points back to its own solution. Accessor creators registered later are seen by solutions
 * created earlier, with type, name and arguments passed on to the creator. Read and write
 * transactions exclude each other, and ending a write raises Changed and sets IsChanged.
 * Conversion hands IObjectBase objects through unchanged and gives null for anything else.
 */
using System;
using System.Collections;
using torneTec.ApplicationManagement.CfgDeskSolutionDefault;
using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
using Xunit;

namespace Security.Tests
{
    // Shares the process-wide creation functor with Part066Tests, so both run one after the other.
    [Collection("CfgDeskSolution")]
    public class Part015Tests
    {
        /// <summary>
        /// An empty IObjectBase, used only as something the conversion aspect accepts.
        /// </summary>
        private class Obj : IObjectBase
        {
        }

        [Fact]
        public void InitRegistersTheCreatorOfSolutionsWithTheDefaultAspects()
        {
            // Cleared first so that the checks show Init installs the creator.
            CfgDeskSolution.CfgDeskSolutionCreationFunctor = null;
            Initializer.Init();
            CfgDeskSolution s = CfgDeskSolution.Create(null);
            Assert.IsType<TransactionAspectDefault>(s.TransactionAspect);
            Assert.IsType<DataAccessAspectImpl>(s.DataAccessAspect);
            Assert.IsType<ConversionAspectImpl>(s.ConversionAspect);
            Assert.Same(s, s.TransactionAspect.CfgDeskSolution);
            Assert.Same(s, s.DataAccessAspect.CfgDeskSolution);
            Assert.Same(s, s.ConversionAspect.CfgDeskSolution);
        }

        [Fact]
        public void AccessorRegisteredLaterIsSeenByAnExistingSolution()
        {
            // Created before any registration, to show the later registrations are still found.
            CfgDeskSolution s = SolutionCreator.Create(null);
            Assert.False(s.DataAccessAspect.IsDataAccessorName("Part015.Data"));
            Assert.Null(s.DataAccessAspect.GetDataAccessor<string>("Part015.Data"));

            Type seenType = null;
            string seenName = null;
            IList seenArgs = null;
            // The creator records what it gets and returns null, so the results below are null
            // too.
            SolutionCreator.RegisterDataAccessorCreator("Part015.Data", (t, n, a) => { seenType = t; seenName = n; seenArgs = a; return null; });
            Assert.True(s.DataAccessAspect.IsDataAccessorName("Part015.Data"));
            Assert.Contains("Part015.Data", s.DataAccessAspect.DataAccessorNames);
            Assert.Null(s.DataAccessAspect.GetDataAccessor<string>("Part015.Data", 7));
            Assert.Equal(typeof(string), seenType);
            Assert.Equal("Part015.Data", seenName);
            // The extra arguments of GetDataAccessor reach the creator as a list, here {7}.
            Assert.Equal(new object[] { 7 }, seenArgs);

            SolutionCreator.RegisterHierarchyAccessorCreator("Part015.Tree", (n, a) => null);
            Assert.True(s.DataAccessAspect.IsHierarchyAccessorName("Part015.Tree"));
        }

        [Fact]
        public void PlainObjectsNeedAnObjectCreator()
        {
            CfgDeskSolution s = SolutionCreator.Create(null);
            // Without an object creator, CreatePlainObject throws a plain Exception with this
            // message.
            Exception e = Assert.Throws<Exception>(() => s.DataAccessAspect.CreatePlainObject(null));
            Assert.Equal("No ObjectCreator defined", e.Message);
        }

        [Fact]
        public void EndingAReadTransactionTwiceThrows()
        {
            TransactionAspect tA = SolutionCreator.Create(null).TransactionAspect;
            IAccessTransaction t = tA.StartReadTransaction();
            Assert.NotNull(t);
            tA.EndReadTransaction(t);
            // Ending a transaction twice throws, since it is no longer open.
            Exception e = Assert.Throws<Exception>(() => tA.EndReadTransaction(t));
            Assert.Equal("Ending transaction that is not open", e.Message);
        }

        [Fact]
        public void WriteWaitsForOpenReadsAndItsEndRaisesChanged()
        {
            CfgDeskSolution s = SolutionCreator.Create(null);
            TransactionAspect tA = s.TransactionAspect;
            IAccessTransaction read = tA.StartReadTransaction();
            IAccessTransaction write;
            // While a read is open, the write attempt returns false and leaves write null.
            Assert.False(tA.TryStartWriteTransaction(TransactionAspect.InfiniteTimeSpan, true, out write));
            Assert.Null(write);
            tA.EndReadTransaction(read);

            CfgDeskSolution sender = null;
            int calls = 0;
            tA.Changed += (sol, args) => { sender = sol; calls++; };
            write = tA.StartWriteTransaction(true);
            Assert.NotNull(write);
            tA.EndWriteTransaction(write);
            // Changed fires once for the ended write, with the solution as sender.
            Assert.Equal(1, calls);
            Assert.Same(s, sender);
        }

        [Fact]
        public void AWriteIsExclusiveAndItsEndMarksTheSolutionChanged()
        {
            TransactionAspect tA = SolutionCreator.Create(null).TransactionAspect;
            IAccessTransaction write = tA.StartWriteTransaction(true);
            IAccessTransaction other;
            // While a write is open, neither another write nor a read can start.
            Assert.False(tA.TryStartWriteTransaction(TransactionAspect.InfiniteTimeSpan, true, out other));
            Assert.False(tA.TryStartReadTransaction(TransactionAspect.InfiniteTimeSpan, out other));
            // IsChanged stays false while the write is open and turns true only when it ends.
            Assert.False(tA.IsChanged);
            tA.EndWriteTransaction(write);
            Assert.True(tA.IsChanged);
            tA.ResetChanged();
            Assert.False(tA.IsChanged);
        }

        [Fact]
        public void ConversionPassesObjectsOutUnchanged()
        {
            ConversionAspect c = SolutionCreator.Create(null).ConversionAspect;
            Obj o = new Obj();
            object outside = null;
            Assert.True(c.ConvertToOutside(o, ref outside));
            Assert.Same(o, outside);
            IObjectBase converted = null;
            // ConvertFrom with another solution as source returns false.
            Assert.False(c.ConvertFrom(ref converted, SolutionCreator.Create(null), o));
            Assert.True(c.ConvertFromOutside(ref converted, o));
            Assert.Same(o, converted);
            // A value that is not an IObjectBase is refused and resets converted to null.
            Assert.False(c.ConvertFromOutside(ref converted, "not an object base"));
            Assert.Null(converted);
        }
    }
}
