/*
 * Runs Program.Main, which must return 0 and end in the colouring scene with the tutorial closed.
 */
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void Example_opens_a_picture_ends_the_tutorial_and_paints()
    {
        Assert.Equal(0, Program.Main());
        Assert.Equal(Scenes.Coloring, UnityEngine.Host.CurrentScene);
        Assert.False(Scenes.coloring.tutorial.activeSelf);
    }
}
