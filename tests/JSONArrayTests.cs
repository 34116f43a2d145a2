/*
 * Tests a JSON array node's list behaviour through its indexers, Add, Remove, enumeration, text
 * output and binary serialization. Out-of-range or negative integer indexes and string keys append
 * on write. On read they give a lazy placeholder, not a stored child.
 */
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using Xunit;

public class JSONArrayTests
{
    [Fact]
    public void ReadsWritesRemovesAndPrints()
    {
        JSONArray array = new JSONArray();
        JSONArray first = new JSONArray(), second = new JSONArray(), third = new JSONArray();
        array[5] = first;
        array["key"] = second;
        array.Add("ignored", third);
        Assert.Equal(3, array.Count);
        Assert.Same(second, array[1]);
        Assert.IsType<JSONLazyCreator>(array[3]);
        Assert.IsType<JSONLazyCreator>(array[-1]);
        Assert.IsType<JSONLazyCreator>(array["key"]);
        // Index 2 is in range, so this replaces third, giving first, second, first.
        array[2] = first;
        Assert.Equal(new JSONNode[] { first, second, first }, new List<JSONNode>(array.Childs));

        Assert.Equal("[ [  ], [  ], [  ] ]", array.ToString());
        Assert.Equal("[ \n   [ \n   ], \n   [ \n   ], \n   [ \n   ]\n]", array.ToString(""));

        Assert.Null(array.Remove(3));
        // Removing index 1 leaves two entries, both first; Remove(first) then drops one of them.
        Assert.Same(second, array.Remove(1));
        Assert.Same(first, array.Remove(first));
        // third is no longer stored, yet the call still returns it and leaves the list unchanged.
        Assert.Same(third, array.Remove(third));
        List<object> enumerated = new List<object>();
        foreach (JSONNode node in array)
        {
            enumerated.Add(node);
        }
        Assert.Equal(new object[] { first }, enumerated);
    }

    [Fact]
    public void SerializesTagCountAndItems()
    {
        JSONArray array = new JSONArray();
        array.Add("", new JSONArray());
        MemoryStream stream = new MemoryStream();
        array.Serialize(new BinaryWriter(stream));
        // Bytes are the array tag 1, count 1 as a little-endian int, then the empty child: tag 1
        // and count 0.
        Assert.Equal(new byte[] { 1, 1, 0, 0, 0, 1, 0, 0, 0, 0 }, stream.ToArray());
    }
}
