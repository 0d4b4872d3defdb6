using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void ReadsNameValueArguments()
        {
            var p = new Parameter(new[] { "-bucket:bkt-a", "-region:http://127.0.0.1:5000", "-overwrite" });

            Assert.Equal("bkt-a", p.GetValue("bucket"));
            Assert.Equal("http://127.0.0.1:5000", p.GetValue("region"));
            Assert.True(p.HasParam("overwrite"));
            Assert.True(p.IsNullOrEmpty("overwrite"));
            Assert.Equal("", p.GetValue("missing"));
        }
    }
}
