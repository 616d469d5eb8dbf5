using Xunit;

namespace EVRIRA.Tests
{
    public class ClawTest : GameTest
    {
        [Fact]
        public void TheClawGripsAToyLiftsItAndDropsItInTheChute()
        {
            float heldAt = 0;
            Play(step =>
            {
                // Steps count ToLevel's six first, so step 12 is "300 RightTrigger=1", giving the
                // toy's height while it is still carried.
                if (step == 12)
                    heldAt = Toys[0].Position.Y;
            }, Then(
                "106 LeftX=-1", "420",                 //over the heart at x = 320, and still
                "90 LeftTrigger=1",                     //lowered onto it
                "40 LeftTrigger=1 RightTrigger=1",      //arms closed
                "200 RightTrigger=1",                   //lifted
                "57 LeftX=-1 RightTrigger=1", "300 RightTrigger=1", //carried past the wall
                "300"));                                //let go
            Assert.InRange(heldAt, 200, 400);
            Assert.Equal(1, SaveData.ObjectCatches[1]);
            Assert.False(Toys[0].Enabled);
            Assert.True(Toys[1].Enabled);//the other toy rests on the floor
            Assert.InRange(Toys[1].Position.Y, 640, 680);
        }
    }
}
