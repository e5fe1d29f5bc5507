/*
 * Checks NameByteLengthCheck on a name value. CheckName wraps the string in a ConsistentValue and
 * checks a WorkingValue built from it. Sixty-four 'a' characters give Ok. Thirty-three 'ä'
 * characters, two bytes each, come to 66 bytes and give Information instead.
 */
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization;
using Xunit;

namespace Security.Tests
{
    public class Part060Tests
    {
        private static CheckResultCode CheckName(string name)
        {
            var value = new ConsistentValue("Name", name);
            return new NameByteLengthCheck(value).Check(new WorkingValue(value));
        }

        [Fact]
        public void NameByteLengthCheck_AcceptsSixtyFourBytes()
        {
            Assert.Equal(CheckResultCode.Ok, CheckName(new string('a', 64)));
        }

        [Fact]
        public void NameByteLengthCheck_MultiByteNameOverLimitGivesInformation()
        {
            Assert.Equal(CheckResultCode.Information, CheckName(new string('\u00e4', 33)));
        }
    }
}
