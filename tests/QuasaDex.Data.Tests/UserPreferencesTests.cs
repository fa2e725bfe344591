/*
 * Stores one value of each kind and removes one key. It then reloads the plug-in on the same
 * folder, as a next run would, and checks each value and the defaults.
 */
using MvvmCross.Platform;
using QuasaDex.Data.Core.UserPreferences;
using Xunit;

namespace QuasaDex.Data.Tests
{
    public class UserPreferencesTests
    {
        [Fact]
        public void KeepsEachKindOfValueForTheNextRun()
        {
            var folder = PluginHost.Load();
            var preferences = Mvx.Resolve<INMUserPreferencesService>();
            preferences.PutString("name", "Ada");
            preferences.PutBool("dark", true);
            preferences.PutInt("count", 7);
            preferences.PutList("tags", new[] { "a", "b" });
            preferences.PutInt("gone", 1);
            preferences.Remove("gone");

            PluginHost.Load(folder);
            preferences = Mvx.Resolve<INMUserPreferencesService>();

            Assert.Equal("Ada", preferences.GetString("name"));
            Assert.True(preferences.GetBool("dark", false));
            Assert.Equal(7, preferences.GetInt("count", 0));
            Assert.Equal(new[] { "a", "b" }, preferences.GetList("tags", null));
            // The removed key is absent after the reload, so the default 3 comes back instead of
            // the 1 that was once stored.
            Assert.Equal(3, preferences.GetInt("gone", 3));
            // An unknown key gives null for strings and the caller's default for the other kinds.
            Assert.Null(preferences.GetString("unknown"));
            Assert.True(preferences.GetBool("unknown", true));
        }
    }
}
