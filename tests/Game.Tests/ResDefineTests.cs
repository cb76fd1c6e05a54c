using Xunit;

namespace Game.Tests
{
    // SlotsMachineDB reads a machine's reel layout as a number (SlotsSet @slotPanel) and casts it to EM_SlotPanelType.
    public class ResDefineTests
    {
        [Fact]
        public void SlotPanelNumbersNameTheReelLayouts()
        {
            Assert.Equal(EM_SlotPanelType.ThreeToFive, (EM_SlotPanelType)int.Parse("0"));
            Assert.Equal(EM_SlotPanelType.ThreeThreeThree, (EM_SlotPanelType)int.Parse("4"));
        }
    }
}
