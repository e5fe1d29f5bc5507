using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.FundamentalTypes;
using Xunit;

namespace Security.Tests
{
    // 013 does not build yet (it needs 048). These tests hold the Foundation keys and dictionary its
    // licence table (Pair keys, default "Undefined") and schematic icon table (NTuple keys,
    // shortened from the end) rest on.
    public class Part013Tests
    {
        private enum Licence { Undefined, None, Implementation }

        [Fact]
        public void MissingKeysAnswerTheDefaultFunctionWithoutBeingStored()
        {
            ExtendedDictionary<Pair<string, string>, Licence> d = new ExtendedDictionary<Pair<string, string>, Licence>();
            d.SetDefaultFunction(p => Licence.Undefined);
            d[new Pair<string, string>("Copy", "AddCopyMenuItem")] = Licence.None;
            d[new Pair<string, string>("Zoom", "WorkingAreaController.AddZoomMenu")] = Licence.Implementation;

            Assert.Equal(Licence.None, d[new Pair<string, string>("Copy", "AddCopyMenuItem")]);
            Assert.Equal(Licence.Implementation, d[new Pair<string, string>("Zoom", "WorkingAreaController.AddZoomMenu")]);
            Assert.Equal(Licence.Undefined, d[new Pair<string, string>("Copy", "OtherEnv")]);
            Assert.Equal(Licence.Undefined, d[new Pair<string, string>(null, "AddCopyMenuItem")]);
            Assert.False(d.ContainsKey(new Pair<string, string>("Copy", "OtherEnv")));
        }

        [Fact]
        public void WithoutDefaultFunctionMissingKeysAnswerNull()
        {
            ExtendedDictionary<object, object> d = new ExtendedDictionary<object, object>();
            Assert.Null(d["absent"]);
            Assert.Null(d.Apply("absent"));
        }

        [Fact]
        public void ShortenedTuplesFindTheEntriesOfTheirPrefix()
        {
            ExtendedDictionary<object, object> d = new ExtendedDictionary<object, object>();
            NTuple<object> ab = new NTuple<object>();
            ab.Add("In");
            ab.Add(2);
            d[ab] = "image";
            d[new NTuple<object>()] = "fallback";

            NTuple<object> abc = new NTuple<object>();
            abc.Add("In");
            abc.Add(2);
            abc.Add("Error");
            Assert.Null(d[abc]);
            NTuple<object> shortened = new NTuple<object>(abc.ValueList, abc.Count - 1);
            Assert.Equal("image", d[shortened]);
            Assert.Equal("fallback", d[new NTuple<object>(abc.ValueList, 0)]);

            NTuple<object> ba = new NTuple<object>();
            ba.Add(2);
            ba.Add("In");
            Assert.Null(d[ba]);
        }
    }
}
