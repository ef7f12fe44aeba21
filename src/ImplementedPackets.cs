namespace IcqSharp.Packets {
     /// <summary>
     /// The two numbers passed to the base constructor take the same form as the SnacPacketType
     /// attribute pairs below, and all four client packets here share the first value 0x13.
     /// </summary>
     public class CliSsiRequest : SnacPacket {
        public CliSsiRequest() : base(0x13, 0x04) {
        }
    }
    public class CliSsiRightsRequest : SnacPacket {
        public CliSsiRightsRequest() : base(0x13, 0x02) {
        }
    }
    public class CliSsiUpdate : SnacPacket {
        public CliSsiUpdate() : base(0x13, 0x09) {
        }
    }   
    public class CliSsiActivate : SnacPacket {
        public CliSsiActivate() : base(0x13, 0x07) {
        }
    }    
    /// <summary>
    /// This handler declares no Response override, so any reply comes from PacketHandler's own
    /// Response.
    /// </summary>
    [SnacPacketType(0x03, 0x03)]
    class SrvBuddyListRightsResponse : PacketHandler {
        public SrvBuddyListRightsResponse(Session session, SnacPacket packet) :
            base(session, packet) {
        }
    }
    [SnacPacketType(0x04, 0x05)]
    class SrvIcbmParamResponse : PacketHandler {
        public SrvIcbmParamResponse(Session session, SnacPacket packet)
            : base(session, packet) {
        }

        /// <summary>
        /// Every incoming packet gets the same reply, a single CliIcbmSetParam; the packet argument
        /// is never read.
        /// </summary>
        public override System.Collections.Generic.List<FlapPacket> Response(FlapPacket packet) {
            var ret = new System.Collections.Generic.List<FlapPacket>();
            ret.Add(new CliIcbmSetParam());
            return ret;
        }
    }
    [SnacPacketType(0x02, 0x03)]
    class SrvLocationRightsResponse : PacketHandler {
        public SrvLocationRightsResponse(Session session, SnacPacket packet) :
            base(session, packet) {
        }
        public override System.Collections.Generic.List<FlapPacket> Response(FlapPacket packet) {
            var ret = new System.Collections.Generic.List<FlapPacket>();
            // Unlike CliIcbmSetParam, this reply packet is built from the handler's Session.
            ret.Add(new CliLocationSetInfo(Session));
            return ret;
        }
    }
    [SnacPacketType(0x09, 0x03)]
    class SrvPrivacyRightsResponse : PacketHandler {
        public SrvPrivacyRightsResponse(Session session, SnacPacket packet) :
            base(session, packet) {
        }
    }
    [SnacPacketType(0x13, 0x1C)]
    class SrvSsiYouWereAdded : PacketHandler {
        public SrvSsiYouWereAdded(Session session, SnacPacket packet) :
            base(session, packet) {
            // The data starts with a one-byte length, then that many UTF-8 bytes of uid; for
            // example, Data[0] = 5 reads bytes 1 through 5. If the length exceeds the remaining
            // bytes, GetString throws ArgumentOutOfRangeException.
            int uidLength = packet.Data[0];
            string uid = System.Text.Encoding.UTF8.GetString(packet.Data, 1, uidLength);
            Util.Log.Debug("{0} has added you to their contactlist!", uid);
            Base.Contact c = new Base.Contact(uid);
            // The contact is built from the uid alone and handed to the session's contact list.
            session.ContactList.OnYouWereAdded(c);
        }
    }
}
