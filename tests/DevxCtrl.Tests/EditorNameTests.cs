/*
 * Creates two CYRIVOImageComboBoxEdit instances and one GALVEFENImageComboBoxEdit in one process,
 * checking that both editors can be built side by side and expose Properties.
 */
using Xunit;

namespace DevxCtrl.Tests
{
    public class EditorNameTests
    {
        [Fact]
        public void BothImageCombosLoadInOneProcess()
        {
            using (var cyrivo = new devx.ctrl.CYRIVOImageComboBoxEdit())
            using (var galvefen = new drametro.ctrl.GALVEFENImageComboBoxEdit())
            using (var second = new devx.ctrl.CYRIVOImageComboBoxEdit())
            {
                Assert.NotNull(galvefen.Properties);
                Assert.NotNull(second.Properties);
            }
        }
    }
}
