/*
 * Checks that CompositionProvider, once given the test assembly's types, resolves the view model
 * exported under "X" as a new XViewModel on every call and throws for a name that no type exports.
 */
using System;
using Calmeno.Library.Composition;
using Xunit;

namespace Composition.Tests
{
    /// <summary>
    /// Exports this empty view model under the name the test resolves.
    /// </summary>
    [ExportViewModel("X")]
    public class XViewModel : IExportViewModel
    {
    }

    public class CompositionProviderTests
    {
        [Fact]
        public void ResolveVM_GivesANewViewModelPerCall_AndRefusesAnUnknownName()
        {
            // Two types of one assembly: each export is still found once.
            CompositionProvider.Current.InitComposition(new[] { typeof(XViewModel), typeof(CompositionProviderTests) }, new object());

            var first = CompositionProvider.Current.ResolveVM("X");
            var second = CompositionProvider.Current.ResolveVM("X");

            Assert.IsType<XViewModel>(first);
            // Two calls give two different instances, so a resolved view model is never shared.
            Assert.NotSame(first, second);
            // ThrowsAny also accepts exception types derived from InvalidOperationException.
            Assert.ThrowsAny<InvalidOperationException>(() => CompositionProvider.Current.ResolveVM("Unknown"));
        }
    }
}
