/*
 * Checks the plug-in's data container. An object saved under a returned id or under a given key
 * can be read back once when the second argument is true. A read fails for an unknown key or a
 * mismatched type.
 */
using MvvmCross.Platform;
using QuasaDex.Data.Core.DataContainer;
using Xunit;

namespace QuasaDex.Data.Tests
{
    public class DataContainerTests
    {
        [Fact]
        public void HandsEachObjectOnOnce()
        {
            PluginHost.Load();
            var container = Mvx.Resolve<INMDataContainerService>();
            var id = container.SaveData("first");
            container.SaveData("key", 0);
            string text;
            int number;

            Assert.True(container.TryGetData(id, true, out text));
            Assert.Equal("first", text);
            Assert.False(container.TryGetData(id, true, out text));
            Assert.True(container.TryGetData("key", true, out number));
            Assert.Equal(0, number);
            // This fails because the earlier read with true already removed "key".
            Assert.False(container.TryGetData("key", false, out number));

            container.SaveData("key", "text");
            Assert.False(container.TryGetData("unknown", false, out text));
            // This fails because the stored value is now a string, yet the entry stays and is
            // found on the next line.
            Assert.False(container.TryGetData("key", false, out number));
            Assert.True(container.TryGetData("key", false, out text));
        }
    }
}
