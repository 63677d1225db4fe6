/*
 * Drives the selection view model through its commands. Choosing a series narrows the fourteen
 * products to that series, and a search narrows further within it. Clearing the search restores
 * the series rows, not the full table.
 */
using System.Linq;
using WPF20201123.ViewModels;
using Xunit;

namespace WPF20201123.Tests
{
    public class GuideSelectionTests
    {
        private static string[] Names(GuideSelectionViewModel vm)
        {
            return vm.ProductsList.Select(p => p.Name).ToArray();
        }

        [Fact]
        public void SeriesAndSearchNarrowTheTableAndClearRestoresTheSeries()
        {
            var vm = new GuideSelectionViewModel();
            Assert.Equal(14, vm.ProductsList.Count);

            vm.SeriesSelectCommand.Execute("MTP-RapiDragon (讯龙)");
            Assert.Equal(new[] { "RD401", "RD402", "RD403", "RD404" }, Names(vm));

            // Terms split on '+' must all hold and matching ignores case, so only RD401 passes
            // both.
            vm.SearchModelCommand.Execute("adc+sop 8");
            Assert.Equal(new[] { "RD401" }, Names(vm));

            // SearchText is set by hand to show that ClearSearch also empties it. An empty search
            // afterwards leaves the four series rows unchanged.
            vm.SearchText = "package";
            vm.ClearSearchCommand.Execute(null);
            Assert.Equal("", vm.SearchText);
            Assert.Equal(new[] { "RD401", "RD402", "RD403", "RD404" }, Names(vm));

            vm.SearchModelCommand.Execute("");
            Assert.Equal(4, vm.ProductsList.Count);
        }

        [Fact]
        public void EnglishKeywordsInAnyCaseActAsTheirChineseTwins()
        {
            var vm = new GuideSelectionViewModel();
            vm.SeriesSelectCommand.Execute("MTP-RapiDragon (讯龙)");

            // RD404 drops out both for the English keyword and for its Chinese form.
            vm.SearchModelCommand.Execute("package");
            Assert.Equal(new[] { "RD401", "RD402", "RD403" }, Names(vm));
            vm.SearchModelCommand.Execute("封装外型");
            Assert.Equal(new[] { "RD401", "RD402", "RD403" }, Names(vm));

            // A keyword after '+' drops the rows whose column is "--".
            vm.SearchModelCommand.Execute("rd+Special");
            Assert.Equal(new[] { "RD403" }, Names(vm));
        }
    }
}
