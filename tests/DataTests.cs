/*
 * Checks data helpers without a scene: a GameData XML round trip, MathUtils rounding, Rotate,
 * GetOrAddComponent and ConnectionCollector.
 */
using Dordevel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests
{
    [Fact]
    public void GameDataIsWrittenAndReadBackAnEmptyDictionaryStaysEmptyAndAnUnknownIdHasNoLevels()
    {
        var data = new GameData();
        data.Spins["spin"] = new List<SpinData> { new SpinData { SpinForce = 7 }, new SpinData { SpinForce = 9 } };
        data.Strings["spin"] = new LocalizedStrings { string_en = "Spin" };
        var serializer = new XmlSerializer(typeof(GameData));
        var xml = new StringWriter();
        serializer.Serialize(xml, data);

        var back = (GameData)serializer.Deserialize(new StringReader(xml.ToString()));
        // The max feature level is the length of the id's list, 2 here, and an id that is not
        // present gives 0.
        Assert.Equal(9, back.Spins["spin"][1].SpinForce);
        Assert.Equal("Spin", back.Strings["spin"].string_en);
        Assert.Empty(back.Engines);
        Assert.Equal(2, back.GetMaxFeatureLevel("spin"));
        Assert.Equal(0, back.GetMaxFeatureLevel("nitro"));

        string text = xml.ToString();
        // Copies the items up to </Spins> in front of it, so each key appears twice; XmlSerializer
        // reports the failed read as InvalidOperationException.
        int start = text.IndexOf("<item>", text.IndexOf("<Spins>"));
        int end = text.IndexOf("</Spins>");
        string twice = text.Insert(end, text.Substring(start, end - start));
        Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(new StringReader(twice)));
    }

    [Fact]
    public void MathUtilsRoundsAndDivides()
    {
        // 7 / 2 rounds up to 4; RoundToNum gives 10 for 7 and 0 for -3; 2.5 rounds to 2, not 3.
        Assert.Equal(4, MathUtils.RoundUpDiv(7, 2));
        Assert.Equal(3, MathUtils.RoundUpDiv(6, 2));
        Assert.Equal(10, MathUtils.RoundToNum(7, 5));
        Assert.Equal(0, MathUtils.RoundToNum(-3, 5));
        Assert.Equal(2, MathUtils.Round(2.5f));
        Assert.Equal(0, MathUtils.Positive(-3));
        Assert.False(MathUtils.ProbRandom(0));
    }

    [Fact]
    public void RotateTurnsCounterClockwise()
    {
        // +90 degrees turns (1, 0) into (0, 1), checked to 5 decimals.
        Vector2 turned = new Vector2(1, 0).Rotate(90);
        Assert.Equal(0, turned.x, 5);
        Assert.Equal(1, turned.y, 5);
    }

    [Fact]
    public void GetOrAddComponentReusesAnExistingOne()
    {
        Text text = new GameObject().AddComponent<Text>();
        Assert.Same(text, text.GetOrAddComponent<Text>());
        Camera added = text.GetOrAddComponent<Camera>();
        Assert.Same(added, text.GetComponent<Camera>());
    }

    [Fact]
    public void ConnectionCollectorDisposesInOrderOnce()
    {
        var disposed = new List<int>();
        var collector = new ConnectionCollector();
        collector.Add(new Connection(() => disposed.Add(1)));
        // Setting add adds as Add does; the second DisconnectAll disposes nothing, so each
        // connection is disposed once, in the order added.
        collector.add = new Connection(() => disposed.Add(2));
        collector.DisconnectAll();
        collector.DisconnectAll();
        Assert.Equal(new[] { 1, 2 }, disposed);
    }

    class Connection : IDisposable
    {
        readonly Action dispose;
        public Connection(Action dispose) { this.dispose = dispose; }
        public void Dispose() { dispose(); }
    }
}
