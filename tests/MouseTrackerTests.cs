/*
 * Five presses through Swipe: long moves read as right, left, up or down, and a move of about 21
 * units as a tap.
 */
using Xunit;

public class MouseTrackerTests : SceneTest
{
    [Fact]
    public void PressIsATapOrASwipeByItsDistanceAndSlope()
    {
        Assert.Equal("right", scene.Swipe(0, 0, 100, 40));
        Assert.Equal("left", scene.Swipe(100, 0, 0, 10));
        Assert.Equal("up", scene.Swipe(0, 0, 10, 100));
        Assert.Equal("down", scene.Swipe(0, 100, 0, 0));
        Assert.Equal("tap", scene.Swipe(5, 5, 20, 20));
    }
}
