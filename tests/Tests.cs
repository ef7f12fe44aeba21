/*
 * Each test feeds hex frames to a Session, drains Receive until the input ends, and compares all
 * output with an uppercase hex string.
 */
#:package xunit.v3@3.2.2
#:project ../src
using IcqSharp.Packets;
using Xunit;

public class SessionTests {
    MemoryStream output = new();

    Session Open(string frames) => new(new MemoryStream(Convert.FromHexString(frames)), output);

    string Sent(Session session) {
        while (session.Receive()) ;
        return Convert.ToHexString(output.ToArray());
    }

    [Fact]
    public void SendNumbersFramesFromZero() {
        var session = Open("");
        session.Send(new CliSsiRightsRequest());
        session.Send(new CliSsiRequest());
        // Two empty-payload frames numbered 0000 and 0001.
        Assert.Equal("2A020000000A00130002000000000000" + "2A020001000A00130004000000000000", Sent(session));
    }

    /// <summary>
    /// A family 4 subtype 5 frame must be answered by CliIcbmSetParam at sequence 0.
    /// </summary>
    [Fact]
    public void IcbmParamReplyGetsSetParam() =>
        Assert.Equal("2A020000001A00040002000000000000" + "00000000000B1F4003E703E700000000",
            Sent(Open("2A020000000A00040005000000000000")));

    [Fact]
    public void LocationRightsReplyGetsCapabilities() {
        var session = Open("2A020000000A00020003000000000000");
        session.Capabilities = [0xAB, 0xCD];
        // Length 0x10 is the 10 header bytes plus the 6-byte TLV.
        Assert.Equal("2A020000001000020004000000000000" + "00050002ABCD", Sent(session));
    }

    [Fact]
    public void YouWereAddedAfterUnknownSnacRaisesEvent() {
        // The first SNAC must produce no output; the second has 13 bytes, 10 header plus 3
        // payload, and must yield uid ab with no reply.
        var session = Open("2A020000000A00010001000000000000" + "2A020001000D0013001C000000000000026162");
        var uid = "";
        session.ContactList.YouWereAdded += contact => uid = contact.Uid;
        Assert.Equal("", Sent(session));
        Assert.Equal("ab", uid);
    }
}
