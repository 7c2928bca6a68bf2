/*
 * Composes the app from the assemblies of five marker types, then checks that each type in those
 * assemblies carrying ExportViewModelAttribute resolves by its name. The phone's data folder is
 * moved to a fresh temporary directory for the run and restored in finally, so other tests in the
 * Phone collection keep their folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Calmeno.Library.Composition;
using Phone;
using SYBEZO.Core;
using SYBEZO.Core.Android;
using SYBEZO.SELTETIA.DayLocker;
using SYBEZO.SELTETIA.DayLocker.Droid;
using Xunit;

namespace DayLocker.Tests
{
    /// <summary>
    /// The app composed from the assemblies the head hands it.
    /// </summary>
    [Collection("Phone")]
    public class AppCompositionTests
    {
        [Fact]
        public void EveryExportedViewModelResolves()
        {
            var dataFolder = PhoneState.DataFolder;
            // A new Guid per run gives a folder that no earlier run has written to.
            PhoneState.DataFolder = Path.Combine(Path.GetTempPath(), "daylocker-tests-" + Guid.NewGuid().ToString("N"));
            try
            {
                Xamarin.Forms.Forms.Init(new MainActivity(), null);
                var types = new[] { typeof(CompositionProvider), typeof(AppCore), typeof(CoreAndroid), typeof(App), typeof(MainActivity) };
                CompositionProvider.Current.InitComposition(types, new object());

                // Two marker types in the same assembly would list its names twice, which only
                // repeats a resolve check.
                var names = types.SelectMany(t => t.Assembly.GetTypes())
                    .Select(t => t.GetCustomAttribute<ExportViewModelAttribute>()?.VMName)
                    .Where(name => name != null)
                    .ToList();

                Assert.Contains("LoginPageVM", names);
                Assert.Contains("AppShellVM", names);
                Assert.All(names, name => Assert.NotNull(CompositionProvider.Current.ResolveVM(name)));
            }
            finally
            {
                PhoneState.DataFolder = dataFolder;
            }
        }
    }
}
