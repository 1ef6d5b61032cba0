// Stand-in for the SmartFoxServer 2X client API (Sfs2X): ByteArray and the wire codec shared with stubs/GameServer.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using Sfs2X.Entities.Data;

namespace Sfs2X.Util
{
    public class ByteArray
    {
        public ByteArray(byte[] bytes) { Bytes = bytes; }
        public byte[] Bytes { get; }
        public int Length => Bytes.Length;
    }

    /* Wire protocol (TCP). A frame = 4-byte big-endian length + SFSObject binary (Encode/Decode below).
       Binary value = 1-byte tag + payload, numbers little-endian (BinaryWriter); string = 7-bit varint length + UTF-8.
       Tags: 0 null, 1 bool, 2 byte, 3 short, 4 int, 5 long, 6 float, 7 double, 8 string, 9 bool[], 10 ByteArray,
       11 short[], 12 int[], 13 long[], 14 float[], 15 double[], 16 string[] (null items sent as ""): arrays = int32 count + items;
       17 SFSArray = int32 count + tagged values; 18 SFSObject = int32 count + (key string + tagged value) each.
       Types (key: type): i int, h short, s string, s[] string array, o SFSObject, a SFSArray, x any type.
     Client -> server ("r" = request kind):
       {r:"login", u:s user, pw:s password, z:s zone, p:o params}   LoginRequest
       {r:"ext", c:s cmd, p:o params, rm?:i room id}                   ExtensionRequest
       {r:"join", n:s room name | id:i room id}                        JoinRoomRequest
       {r:"leave", id:i room id}                                       LeaveRoomRequest
       {r:"find", v:s variable, m:s matcher ("=="), x:x value}         FindRoomsRequest
       {r:"setVars", id?:i room id, v:o {name: x value}}               SetRoomVariablesRequest
     Server -> client ("e" = event kind); the client turns each into an event delivered in ProcessEvents():
       {e:"login", id:i user id, n:s user name, p?:o data}  -> LOGIN {user: SFSUser, data: p (empty if absent), zone: zone of the LoginRequest}
       {e:"loginError", c:h code, a?:s[] args}              -> LOGIN_ERROR {errorCode: short c, errorMessage: SFSErrorCodes template of c
                                                              filled with a ({0},{1}..), else the args joined, else "Error code c"}
       {e:"ext", c:s cmd, p?:o params}                      -> EXTENSION_RESPONSE {cmd, params: p (empty if absent)}
       {e:"join", rm:o room}  -> LastJoinedRoom = room, added to RoomList        (room messages change state only:
       {e:"leave", id:i}      -> LastJoinedRoom cleared if it is that room        the game registers no room listener)
       {e:"rooms", l:a [room]} -> rooms added/replaced in RoomList (find result)
       {e:"roomVars", id:i, v:o {name: x value}} -> that room's variables set
       room = {id:i, n:s name, v?:o {name: x value}, u?:a [{id:i, n:s}] users}
     Connection: connect ok -> CONNECTION {success:true}; failed -> CONNECTION {success:false, errorMessage};
       server closes the socket -> CONNECTION_LOST {reason:"unknown"}; client Disconnect() -> CONNECTION_LOST {reason:"manual"};
       a failed write -> SOCKET_ERROR {errorMessage}, then CONNECTION_LOST. */
    public static class Wire
    {
        public static void WriteFrame(Stream s, ISFSObject msg)
        {
            byte[] body = Encode(msg), buf = new byte[body.Length + 4];
            BinaryPrimitives.WriteInt32BigEndian(buf, body.Length);
            body.CopyTo(buf, 4);
            s.Write(buf, 0, buf.Length);
            s.Flush();
        }

        // Returns null when the stream ends cleanly before a frame.
        public static ISFSObject ReadFrame(Stream s)
        {
            var head = new byte[4];
            int n = s.ReadAtLeast(head, 4, false);
            if (n == 0) return null;
            if (n < 4) throw new EndOfStreamException();
            int len = BinaryPrimitives.ReadInt32BigEndian(head);
            if (len < 0 || len > 64 << 20) throw new InvalidDataException("bad frame length " + len);
            var body = new byte[len];
            s.ReadExactly(body);
            return Decode(body);
        }

        public static byte[] Encode(ISFSObject o)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms, Encoding.UTF8)) Write(w, o);
            return ms.ToArray();
        }

        public static SFSObject Decode(byte[] bytes)
        {
            using var r = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8);
            return Read(r) as SFSObject ?? throw new InvalidDataException("not an SFSObject");
        }

        static void Arr<T>(BinaryWriter w, byte tag, T[] a, Action<T> f) { w.Write(tag); w.Write(a.Length); foreach (var e in a) f(e); }
        static T[] Arr<T>(BinaryReader r, Func<T> f) { var a = new T[r.ReadInt32()]; for (int i = 0; i < a.Length; i++) a[i] = f(); return a; }

        static void Write(BinaryWriter w, object v)
        {
            switch (v)
            {
                case null: w.Write((byte)0); break;
                case bool x: w.Write((byte)1); w.Write(x); break;
                case byte x: w.Write((byte)2); w.Write(x); break;
                case short x: w.Write((byte)3); w.Write(x); break;
                case int x: w.Write((byte)4); w.Write(x); break;
                case long x: w.Write((byte)5); w.Write(x); break;
                case float x: w.Write((byte)6); w.Write(x); break;
                case double x: w.Write((byte)7); w.Write(x); break;
                case string x: w.Write((byte)8); w.Write(x); break;
                case bool[] a: Arr(w, 9, a, w.Write); break;
                case ByteArray a: Arr(w, 10, a.Bytes, w.Write); break;
                case short[] a: Arr(w, 11, a, w.Write); break;
                case int[] a: Arr(w, 12, a, w.Write); break;
                case long[] a: Arr(w, 13, a, w.Write); break;
                case float[] a: Arr(w, 14, a, w.Write); break;
                case double[] a: Arr(w, 15, a, w.Write); break;
                case string[] a: Arr(w, 16, a, e => w.Write(e ?? "")); break;
                case SFSArray a: Arr(w, 17, a.Items.ToArray(), e => Write(w, e)); break;
                case SFSObject o:
                    var keys = o.GetKeys();
                    w.Write((byte)18); w.Write(keys.Length);
                    foreach (var k in keys) { w.Write(k); Write(w, o.Raw(k)); }
                    break;
                default: throw new NotSupportedException("no SFS type for " + v.GetType());
            }
        }

        static object Read(BinaryReader r)
        {
            switch (r.ReadByte())
            {
                case 0: return null;
                case 1: return r.ReadBoolean();
                case 2: return r.ReadByte();
                case 3: return r.ReadInt16();
                case 4: return r.ReadInt32();
                case 5: return r.ReadInt64();
                case 6: return r.ReadSingle();
                case 7: return r.ReadDouble();
                case 8: return r.ReadString();
                case 9: return Arr(r, r.ReadBoolean);
                case 10: return new ByteArray(Arr(r, r.ReadByte));
                case 11: return Arr(r, r.ReadInt16);
                case 12: return Arr(r, r.ReadInt32);
                case 13: return Arr(r, r.ReadInt64);
                case 14: return Arr(r, r.ReadSingle);
                case 15: return Arr(r, r.ReadDouble);
                case 16: return Arr(r, r.ReadString);
                case 17: var a = new SFSArray(); a.Items.AddRange(Arr(r, () => Read(r))); return a;
                case 18:
                    var o = new SFSObject();
                    for (int i = r.ReadInt32(); i > 0; i--) { var k = r.ReadString(); o.Put(k, Read(r)); }
                    return o;
                default: throw new InvalidDataException("bad SFS type tag");
            }
        }
    }
}
