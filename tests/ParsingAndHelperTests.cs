using System;
using System.Threading.Tasks;
using Social;
using Xunit;

public class ParsingAndHelperTests
{
    [Fact]
    public void FindValue_CutsValueBetweenKeyAndEnding()
    {
        Assert.Equal("42", "id=42;x".FindValue("id=", ";"));
    }

    [Fact]
    public void ExtensionString_Rules()
    {
        // The nearest ending wins.
        Assert.Equal("1", "a=1&b\"c".FindValue("a=", "\"", "&"));
        // FindValueLast starts at the last key.
        Assert.Equal("2", "k=1;k=2;".FindValueLast("k=", ";"));
        // FindValueRevers reads backwards from the key to the ending.
        Assert.Equal("bc", "a,bc:".FindValueRevers(":", ","));
        // FindValue(key) reads a JSON string value.
        Assert.Equal("bob", "{\"username\":\"bob\",\"id\":\"1\"}".FindValue("\"username\":\""));
        Assert.Equal(new[] { "1", "2" }, "<i>1</i><i>2</i>".FindAllValues("<i>", "</"));
    }

    [Fact]
    public void ExtensionString_DeletingFormsReturnResidue()
    {
        string residue = null;
        Assert.Equal("5", "x<b>5</b>y".FindInDelete(ref residue, "<b>", "</"));
        Assert.Equal("x</b>y", residue);
        Assert.Equal("5", "x<b>5;</b>y".FindInDelete(ref residue, "<b>", "</", ";"));
        Assert.Equal("x;</b>y", residue);
        Assert.Equal("bc", "a,bc:d".FindValueReversInDelete(ref residue, ":", ","));
        Assert.Equal("ad", residue);
    }

    [Fact]
    public void ExtensionString_MissingKeyOrEndingThrowsCodeZero()
    {
        string residue = null;
        Assert.Equal(0, Assert.Throws<SocialException>(() => "id=42".FindValue("id=", ";")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => "id=42".FindValue("id=", ";", "&")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => "id=42".FindInDelete(ref residue, "id=", ";")).ErrorCod);
        // A missing key fails too, even with an ending in the text.
        Assert.Equal(0, Assert.Throws<SocialException>(() => "abc;d".FindValue("id=", ";")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => "abc;d".FindValue("id=", ";", "&")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => "abc;d".FindValueLast("id=", ";")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => ExtesionString.FindValue("abc;d", "id=", ";")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => ExtesionString.FindValue("abc;d", "id=", ";", "&")).ErrorCod);
        Assert.Equal(0, Assert.Throws<SocialException>(() => ExtesionString.FindValueLast("abc;d", "id=", ";")).ErrorCod);
    }

    [Fact]
    public void ExtesionString_StaticFindValueGivesSameValue()
    {
        Assert.Equal("42", ExtesionString.FindValue("id=42;x", "id=", ";"));
        Assert.Equal("4", ExtesionString.FindValue("id=4&2;x", "id=", ";", "&"));
    }

    [Fact]
    public void MD5Hash_VerifuAcceptsOwnHashInEitherCase()
    {
        string hash = MD5Hash.Hash("text");
        Assert.True(MD5Hash.Verifu("text", hash.ToUpperInvariant()));
        Assert.True(MD5Hash.Verifu("text", hash));
        Assert.False(MD5Hash.Verifu("other", hash));
    }

    [Fact]
    public void Utility_RemoveTagPutsLineBreakForEachTag()
    {
        string nl = Environment.NewLine;
        Assert.Equal("a" + nl + "b" + nl + "c", Utility.RemoveTag("a<br/>b<i>c"));
    }

    [Fact]
    public void InstMediaInfo_InstUrlFromShortCodeOrSetValue()
    {
        Assert.Equal("https://www.instagram.com/p/abc/", new InstMediaInfo { ShortCode = "abc" }.InstUrl);
        Assert.Equal("http://x/", new InstMediaInfo { ShortCode = "abc", InstUrl = "http://x/" }.InstUrl);
    }

    [Fact]
    public async Task WithTimeout_ReturnsFastValueAndThrowsForSlowTask()
    {
        Assert.Equal(5, await Task.FromResult(5).WithTimeout(1000));
        await Assert.ThrowsAsync<TimeoutExceprion>(() => Task.Delay(5000).ContinueWith(_ => 1).WithTimeout(50));
    }
}
