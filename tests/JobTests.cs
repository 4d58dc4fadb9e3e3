using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of design.md, each run through the scene that the example builds.
/// </summary>
public class JobTests
{
    public JobTests() => Program.Build();

    static GameObject Find(string name) => GameObject.Find(name);

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static void Frames(int count, params string[] keys)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    [Fact]
    public void TitleAndStart()
    {
        Frames(1, "space");
        Assert.Null(Find("Title"));
        Assert.NotNull(Find("Start"));
        Frames(3);
        Assert.Equal("", Text("Score"));
        Frames(1, "space");
        Assert.Null(Find("Start"));
        Frames(5);
        Assert.Equal("5", Text("Score"));
    }
}
