/*
 * Reads FLAP frames from the input, turns each into a SnacPacket and runs every handler type whose
 * mark matches its family and subtype. Handler replies and direct sends both pass through Send, so
 * they share one sequence counter and reach the output in the order produced.
 */
using System.Reflection;
using IcqSharp.Packets;

public class Session(Stream input, Stream output) {
    public Base.ContactList ContactList = new();
    public byte[] Capabilities = [];
    /// <summary>
    /// Starts at 0 and wraps to 0 after 65535.
    /// </summary>
    ushort sequence;
    /// <summary>
    /// Every marked type in this assembly; several types with the same mark all run for one frame.
    /// </summary>
    static readonly (Type Type, SnacPacketTypeAttribute Mark)[] Handlers = [.. from type in Assembly.GetExecutingAssembly().GetTypes()
        let mark = type.GetCustomAttribute<SnacPacketTypeAttribute>() where mark != null select (type, mark)];

    public void Send(FlapPacket packet) => output.Write(packet.ToBytes(sequence++));

    // Reads one frame and hands its SNAC to each handler marked for it; false at the end of input.
    public bool Receive() {
        var header = new byte[6];
        // A short or empty read, even a partial header, ends the receive loop instead of throwing.
        if (input.ReadAtLeast(header, 6, false) < 6) return false;
        // Length comes from header bytes 4 and 5 only; marker, channel and sequence are not
        // checked.
        var frame = new byte[header[4] << 8 | header[5]];
        input.ReadExactly(frame);
        // Flags and request id are skipped, so handlers see only family, subtype and payload.
        var packet = new SnacPacket((ushort)(frame[0] << 8 | frame[1]), (ushort)(frame[2] << 8 | frame[3])) { Data = frame[10..] };
        foreach (var (type, mark) in Handlers)
            if (mark.Family == packet.Family && mark.Subtype == packet.Subtype)
                foreach (var response in ((PacketHandler)Activator.CreateInstance(type, this, packet)).Response(packet))
                    Send(response);
        return true;
    }
}

namespace Base {
    public class Contact(string uid) {
        public string Uid = uid;
    }
    public class ContactList {
        public event Action<Contact> YouWereAdded;
        public void OnYouWereAdded(Contact contact) => YouWereAdded?.Invoke(contact);
    }
}

namespace Util {
    static class Log {
        public static void Debug(string format, params object[] args) => Console.Error.WriteLine(format, args);
    }
}
