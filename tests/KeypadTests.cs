using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeypadTests : World
{
    JianPan Keypad(GameObject root)
    {
        JianPan pad = Add<JianPan>(root);
        pad.t = Add<Text>(root, "t");
        pad.ans = "42";
        pad.input = string.Empty;
        pad.buts = Children(root, "4", "2", "7", "-", "+");
        Opened(pad);
        return pad;
    }

    [Fact]
    public void TypedKeysShowAndTheAnswerSolves()
    {
        GameObject root = Inactive("scene1");
        JianPan pad = Keypad(root);
        Start(root);
        Click(root, "4");
        Click(root, "7");
        Assert.Equal("47", pad.t.text);
        Click(root, "-");
        Assert.Equal("4", pad.t.text);
        Click(root, "+");
        Assert.False(Solved(pad));
        Click(root, "2");
        Click(root, "+");
        Assert.True(Solved(pad));
    }
}
