/*
 * Tests how a solution is created through a static creation functor and how objects move between
 * solutions through their conversion aspects. Convert is expected to ask the target solution's
 * aspect (ConvertFrom) first and to fall back to the source solution's aspect (ConvertTo) only
 * when the target fails. QualifiedInstance pairs a solution with an object, and its equality
 * depends on both.
 */
using torneTec.ApplicationManagement.CfgDeskSolutionDefault;
using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
using Xunit;

namespace Security.Tests
{
    // Shares the process-wide creation functor with Part015Tests, so both run one after the other.
    [Collection("CfgDeskSolution")]
    public class Part066Tests
    {
        private class Obj : IObjectBase
        {
        }

        /// <summary>
        /// A conversion aspect driven by flags: each flag decides whether its direction succeeds,
        /// and a successful conversion passes the object through unchanged.
        /// </summary>
        private class Conv : ConversionAspect
        {
            public bool FromResult;
            public bool ToResult;
            /// <summary>
            /// Counts ConvertTo calls so that a test can show the source side was skipped.
            /// </summary>
            public int ToCalls;

            public override bool ConvertFrom(ref IObjectBase converted, CfgDeskSolution fromApp, IObjectBase fromObj)
            {
                if (FromResult)
                    converted = fromObj;
                return FromResult;
            }
            public override bool ConvertTo(CfgDeskSolution toApp, ref IObjectBase converted, IObjectBase fromObj)
            {
                ToCalls++;
                if (ToResult)
                    converted = fromObj;
                return ToResult;
            }
            /// <summary>
            /// Both outside conversions fail unconditionally.
            /// </summary>
            public override bool ConvertFromOutside(ref IObjectBase converted, object fromObj)
            {
                return false;
            }
            public override bool ConvertToOutside(IObjectBase fromObj, ref object converted)
            {
                return false;
            }
        }

        [Fact]
        public void CreateCallsTheCreationFunctor()
        {
            object seen = null;
            CfgDeskSolution made = new CfgDeskSolution();
            // The functor is static for the whole process. Create passes its argument to the
            // functor and returns the functor's result as is.
            CfgDeskSolution.CfgDeskSolutionCreationFunctor = o => { seen = o; return made; };
            object creator = new object();
            Assert.Same(made, CfgDeskSolution.Create(creator));
            Assert.Same(creator, seen);
        }

        [Fact]
        public void AssignedAspectPointsBackAtItsSolution()
        {
            CfgDeskSolution s = new CfgDeskSolution();
            Conv c = new Conv();
            // Assigning the aspect also sets the aspect's back reference to the solution.
            s.ConversionAspect = c;
            Assert.Same(s, c.CfgDeskSolution);
            Assert.Same(c, s.ConversionAspect);
        }

        [Fact]
        public void ConvertAsksTheTargetFirstAndSkipsTheSourceWhenItSucceeds()
        {
            Conv to = new Conv { FromResult = true };
            Conv from = new Conv { ToResult = true };
            CfgDeskSolution toApp = new CfgDeskSolution { ConversionAspect = to };
            CfgDeskSolution fromApp = new CfgDeskSolution { ConversionAspect = from };
            Obj o = new Obj();
            IObjectBase converted = null;
            Assert.True(ConversionAspect.Convert(toApp, ref converted, fromApp, o));
            Assert.Same(o, converted);
            // No ConvertTo calls shows that the source was never asked once the target had
            // succeeded.
            Assert.Equal(0, from.ToCalls);
        }

        [Fact]
        public void ConvertFallsBackToTheSourceAndFailsWhenNeitherSideConverts()
        {
            Conv to = new Conv();
            Conv from = new Conv { ToResult = true };
            CfgDeskSolution toApp = new CfgDeskSolution { ConversionAspect = to };
            CfgDeskSolution fromApp = new CfgDeskSolution { ConversionAspect = from };
            Obj o = new Obj();
            IObjectBase converted = null;
            Assert.True(ConversionAspect.Convert(toApp, ref converted, fromApp, o));
            Assert.Same(o, converted);
            // The target's ConvertFrom failed, so the source's ConvertTo ran once and supplied the
            // result.
            Assert.Equal(1, from.ToCalls);

            from.ToResult = false;
            converted = null;
            Assert.False(ConversionAspect.Convert(toApp, ref converted, fromApp, o));
            // With both sides failing, Convert returns false, and two fresh solutions with no
            // aspect set by the test also give false.
            Assert.False(ConversionAspect.Convert(new CfgDeskSolution(), ref converted, new CfgDeskSolution(), o));
        }

        [Fact]
        public void QualifiedInstancesOfOneSolutionAndObjectAreEqual()
        {
            // Equality and the hash code follow the solution and object references. A different
            // object, or a second solution from Create, makes the instances unequal.
            CfgDeskSolution s = SolutionCreator.Create(null);
            Obj o = new Obj();
            QualifiedInstance a = new QualifiedInstance { Solution = s, ObjectBase = o };
            QualifiedInstance b = new QualifiedInstance { Solution = s, ObjectBase = o };
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.False(a.Equals(new QualifiedInstance { Solution = s, ObjectBase = new Obj() }));
            Assert.False(a.Equals(new QualifiedInstance { Solution = SolutionCreator.Create(null), ObjectBase = o }));
        }
    }
}
