using System.Collections.Generic;
using Xunit;
using Zalmera;

// Job 34: the helpers give the right values.
public class HelpersTests
{
    [Fact]
    public void SaveSurvivesSerialisationWithItsKeysAndValues()
    {
        var save = new Save();
        save.intDictionary["KEY_HEARTS"] = 5;
        save.stringDictionary["KEY_FISH"] = "20|13|7|15";

        Save back = Utils.Deserialize<Save>(Utils.Serialize(save));

        Assert.Equal(5, back.intDictionary["KEY_HEARTS"]);
        Assert.Equal("20|13|7|15", back.stringDictionary["KEY_FISH"]);
        Assert.Equal("empty", back.stringDictionary["stringKey"]);
        Assert.Null(Utils.Deserialize<Save>("  "));
    }

    [Fact]
    public void ObjectsRoundTripThroughBase64()
    {
        var data = new List<string> { "a", "b,c" };
        Assert.Equal(data, Utilities.DeserializeObject<List<string>>(Utilities.SerializeObject(data)));
    }

    [Fact]
    public void RemapSplitAndRangeGiveTheRightValues()
    {
        Assert.Equal(0.5f, Utilities.RemapInterval(90, 0, 180, 0, 1));
        Assert.Equal(-10f, Utilities.RemapInterval(0, 0, 1, -10, 10));
        Assert.Equal(new[] { "a", "b", "" }, Utilities.SplitStringComma("a,b,"));
        Assert.Equal(new List<string> { "x", "y" }, Utilities.SplitStringToList("x,y"));
        Assert.True(Utilities.IsInRange(1, 0, 2));
        Assert.False(Utilities.IsInRange(2, 0, 2));
        Assert.False(Utilities.IsInRange(0, 0, 2));
    }
}
