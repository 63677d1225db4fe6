/*
 * Checks that constructing the developer tool view model fills six lists, each holding only its
 * own kind of entry in source order. Each entry keeps its DisNew flag as a visibility name.
 */
using System.Linq;
using WPF20201123.ViewModels;
using Xunit;

namespace WPF20201123.Tests
{
    public class DevelopToolTests
    {
        [Fact]
        public void EachListHoldsItsTypeInFileOrderWithDisNew()
        {
            // The constructor alone loads every list, so its data source must be readable when the
            // test runs.
            var vm = new DevelopToolViewModel();
            Assert.Equal(new[] { "Mini Emulator A", "Mini Emulator B" }, vm.SimpleSimList.Select(t => t.Name));
            Assert.Equal(new[] { "Standard Emulator 1", "Standard Emulator 2" }, vm.StandardSimList.Select(t => t.Name));
            Assert.Equal(new[] { "Touch Emulator T1", "Touch Emulator T2" }, vm.TouchSimList.Select(t => t.Name));
            // Name and DisNew are joined with a colon so one assertion covers both row order and
            // each row's flag.
            Assert.Equal(new[] { "Writer W1:Visible", "Writer W2:Collapsed" }, vm.WriterList.Select(t => t.Name + ":" + t.DisNew));
            Assert.Equal(new[] { "Touch Kit K1:Collapsed", "Touch Kit K2:Visible" }, vm.TouchKitList.Select(t => t.Name + ":" + t.DisNew));
            Assert.Equal(new[] { "Infrared Board R1:Visible", "Infrared Board R2:Collapsed" }, vm.InfraredList.Select(t => t.Name + ":" + t.DisNew));
            Assert.Equal("https://example.com/tools/writer-w1", vm.WriterList[0].Path);
        }
    }
}
