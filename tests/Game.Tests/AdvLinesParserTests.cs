using System.Collections.Generic;
using Xunit;

// The operator lines' parser: [face] commands, '~' (1 s) and '*' (0.5 s) waits are cut from the text and kept as offsets into what is shown.
public class AdvLinesParserTests
{
    [Theory]
    [InlineData("ab~c*d", "abcd", "", "2", "3")]
    [InlineData("[happy]ab[shy]c", "abc", "0:happy 2:shy", "", "")]
    [InlineData("[happy]~ab", "ab", "0:happy", "0", "")]
    [InlineData("a~*b[sorrow]c", "abc", "2:sorrow", "1", "1")]
    // A command closing the line is pulled onto the last character, so the typing still reaches it.
    [InlineData("ab[anger]", "ab", "1:anger", "", "")]
    // Two commands at one place in the text (a wait between them, or none) share that place instead of failing or showing up as text.
    [InlineData("a[happy]~[shy]b", "ab", "1:happy][shy", "1", "")]
    [InlineData("[happy][shy]ab", "ab", "0:happy][shy", "", "")]
    public void CuesAreCutOutAndKeptAsOffsetsIntoTheShownText(string line, string shown, string faces, string full, string half)
    {
        var p = new AdvLinesParser(line);
        Assert.Equal(shown, p.OutPutStr);
        var f = new List<string>();
        foreach (var pair in p.OpeActionDict) f.Add(pair.Key + ":" + pair.Value);
        Assert.Equal(faces, string.Join(" ", f));
        Assert.Equal(full, string.Join(" ", p.FullWaitData));
        Assert.Equal(half, string.Join(" ", p.HalfWaitData));
    }
}
