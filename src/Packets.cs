/*
 * Builds outgoing FLAP frames around SNAC packets, and defines the handler base type and marker
 * attribute that Session uses to route incoming SNACs by family and subtype.
 */
namespace IcqSharp.Packets {
    public abstract class FlapPacket {
        public abstract byte[] ToBytes(ushort sequence);
    }
    public class SnacPacket(ushort family, ushort subtype) : FlapPacket {
        public ushort Family = family, Subtype = subtype;
        /// <summary>
        /// Payload after the 10-byte SNAC header; the FLAP length field is 10 plus its length, so
        /// an empty payload gives 0x000A.
        /// </summary>
        public byte[] Data = [];
        // FLAP header on channel 2, then the SNAC header with flags and request id 0.
        public override byte[] ToBytes(ushort sequence) =>
            [0x2A, 2, .. BE(sequence), .. BE(10 + Data.Length), .. BE(Family), .. BE(Subtype), 0, 0, 0, 0, 0, 0, .. Data];
        /// <summary>
        /// Two bytes, high first, from the low 16 bits: 0x1F40 gives 1F 40, and higher bits are
        /// dropped.
        /// </summary>
        internal static byte[] BE(int value) => [(byte)(value >> 8), (byte)value];
    }
    class SnacPacketTypeAttribute(ushort family, ushort subtype) : Attribute {
        public ushort Family = family, Subtype = subtype;
    }
    class PacketHandler {
        protected Session Session;
        /// <summary>
        /// Session builds handlers through this (Session, SnacPacket) constructor, so every marked
        /// handler needs that signature.
        /// </summary>
        public PacketHandler(Session session, SnacPacket packet) {
            Session = session;
        }
        /// <summary>
        /// Returned packets are sent in list order; the default empty list sends nothing.
        /// </summary>
        public virtual System.Collections.Generic.List<FlapPacket> Response(FlapPacket packet) => [];
    }
    class CliIcbmSetParam : SnacPacket {
        // Channel 0, flags 0x0B, message size 0x1F40, warnings 999 and 999, interval 0.
        public CliIcbmSetParam() : base(0x04, 0x02) {
            // Sixteen payload bytes, so the frame's length field is 0x001A.
            Data = [0, 0, 0, 0, 0, 0x0B, .. BE(0x1F40), .. BE(0x03E7), .. BE(0x03E7), 0, 0, 0, 0];
        }
    }
    class CliLocationSetInfo : SnacPacket {
        // TLV 0x0005 holding the session's capabilities.
        public CliLocationSetInfo(Session session) : base(0x02, 0x04) {
            Data = [0, 5, .. BE(session.Capabilities.Length), .. session.Capabilities];
        }
    }
}
