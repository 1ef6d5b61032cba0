// Stand-in for the SmartFoxServer 2X client API (Sfs2X): SFSObject / SFSArray typed containers.
using System.Collections.Generic;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
    // Values are kept as their CLR type (int, double, string, int[], ByteArray, SFSObject...); the type is the SFS type.
    // A Get of an absent key or a null value gives the type's default; a value of another type throws InvalidCastException.
    public interface ISFSObject
    {
        bool IsNull(string key); bool ContainsKey(string key); string[] GetKeys(); int Size(); ByteArray ToBinary();
        void PutNull(string key);
        void PutBool(string key, bool val); void PutByte(string key, byte val); void PutShort(string key, short val);
        void PutInt(string key, int val); void PutLong(string key, long val); void PutFloat(string key, float val);
        void PutDouble(string key, double val); void PutUtfString(string key, string val);
        void PutBoolArray(string key, bool[] val); void PutByteArray(string key, ByteArray val); void PutShortArray(string key, short[] val);
        void PutIntArray(string key, int[] val); void PutLongArray(string key, long[] val); void PutFloatArray(string key, float[] val);
        void PutDoubleArray(string key, double[] val); void PutUtfStringArray(string key, string[] val);
        void PutSFSArray(string key, ISFSArray val); void PutSFSObject(string key, ISFSObject val);
        bool GetBool(string key); byte GetByte(string key); short GetShort(string key); int GetInt(string key);
        long GetLong(string key); float GetFloat(string key); double GetDouble(string key); string GetUtfString(string key);
        bool[] GetBoolArray(string key); ByteArray GetByteArray(string key); short[] GetShortArray(string key);
        int[] GetIntArray(string key); long[] GetLongArray(string key); float[] GetFloatArray(string key);
        double[] GetDoubleArray(string key); string[] GetUtfStringArray(string key);
        ISFSArray GetSFSArray(string key); ISFSObject GetSFSObject(string key);
    }

    public class SFSObject : ISFSObject
    {
        readonly Dictionary<string, object> data = new Dictionary<string, object>();
        public static SFSObject NewInstance() => new SFSObject();
        public static SFSObject NewFromBinaryData(ByteArray ba) => Wire.Decode(ba.Bytes);
        /// <summary>
        /// ToBinary and NewFromBinaryData use this stub's own Wire encoding (little-endian numbers,
        /// 7-bit length strings), not the SmartFoxServer 2X binary format, so their bytes only
        /// round-trip with each other and the stub game server.
        /// </summary>
        public ByteArray ToBinary() => new ByteArray(Wire.Encode(this));
        internal void Put(string key, object v) => data[key] = v;
        internal object Raw(string key) => data.TryGetValue(key, out var v) ? v : null;
        T Get<T>(string key) => data.TryGetValue(key, out var v) && v != null ? (T)v : default;

        public bool IsNull(string key) => Raw(key) == null;
        public bool ContainsKey(string key) => data.ContainsKey(key);
        public string[] GetKeys() { var k = new string[data.Count]; data.Keys.CopyTo(k, 0); return k; }
        public int Size() => data.Count;
        public void PutNull(string key) => Put(key, null);
        public void PutBool(string key, bool val) => Put(key, val);
        public void PutByte(string key, byte val) => Put(key, val);
        public void PutShort(string key, short val) => Put(key, val);
        public void PutInt(string key, int val) => Put(key, val);
        public void PutLong(string key, long val) => Put(key, val);
        public void PutFloat(string key, float val) => Put(key, val);
        public void PutDouble(string key, double val) => Put(key, val);
        public void PutUtfString(string key, string val) => Put(key, val);
        public void PutBoolArray(string key, bool[] val) => Put(key, val);
        public void PutByteArray(string key, ByteArray val) => Put(key, val);
        public void PutShortArray(string key, short[] val) => Put(key, val);
        public void PutIntArray(string key, int[] val) => Put(key, val);
        public void PutLongArray(string key, long[] val) => Put(key, val);
        public void PutFloatArray(string key, float[] val) => Put(key, val);
        public void PutDoubleArray(string key, double[] val) => Put(key, val);
        public void PutUtfStringArray(string key, string[] val) => Put(key, val);
        public void PutSFSArray(string key, ISFSArray val) => Put(key, val);
        public void PutSFSObject(string key, ISFSObject val) => Put(key, val);
        public bool GetBool(string key) => Get<bool>(key);
        public byte GetByte(string key) => Get<byte>(key);
        public short GetShort(string key) => Get<short>(key);
        public int GetInt(string key) => Get<int>(key);
        public long GetLong(string key) => Get<long>(key);
        public float GetFloat(string key) => Get<float>(key);
        public double GetDouble(string key) => Get<double>(key);
        public string GetUtfString(string key) => Get<string>(key);
        public bool[] GetBoolArray(string key) => Get<bool[]>(key);
        public ByteArray GetByteArray(string key) => Get<ByteArray>(key);
        public short[] GetShortArray(string key) => Get<short[]>(key);
        public int[] GetIntArray(string key) => Get<int[]>(key);
        public long[] GetLongArray(string key) => Get<long[]>(key);
        public float[] GetFloatArray(string key) => Get<float[]>(key);
        public double[] GetDoubleArray(string key) => Get<double[]>(key);
        public string[] GetUtfStringArray(string key) => Get<string[]>(key);
        public ISFSArray GetSFSArray(string key) => Get<ISFSArray>(key);
        public ISFSObject GetSFSObject(string key) => Get<ISFSObject>(key);
    }

    public interface ISFSArray
    {
        int Size(); bool IsNull(int index); void AddNull();
        void AddBool(bool val); void AddByte(byte val); void AddShort(short val); void AddInt(int val); void AddLong(long val);
        void AddFloat(float val); void AddDouble(double val); void AddUtfString(string val);
        void AddBoolArray(bool[] val); void AddByteArray(ByteArray val); void AddShortArray(short[] val); void AddIntArray(int[] val);
        void AddLongArray(long[] val); void AddFloatArray(float[] val); void AddDoubleArray(double[] val); void AddUtfStringArray(string[] val);
        void AddSFSArray(ISFSArray val); void AddSFSObject(ISFSObject val);
        bool GetBool(int index); byte GetByte(int index); short GetShort(int index); int GetInt(int index); long GetLong(int index);
        float GetFloat(int index); double GetDouble(int index); string GetUtfString(int index);
        bool[] GetBoolArray(int index); ByteArray GetByteArray(int index); short[] GetShortArray(int index); int[] GetIntArray(int index);
        long[] GetLongArray(int index); float[] GetFloatArray(int index); double[] GetDoubleArray(int index); string[] GetUtfStringArray(int index);
        ISFSArray GetSFSArray(int index); ISFSObject GetSFSObject(int index);
    }

    public class SFSArray : ISFSArray, System.Collections.IEnumerable
    {
        internal readonly List<object> Items = new List<object>();
        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();   // as Sfs2X's: foreach over the values
        public static SFSArray NewInstance() => new SFSArray();
        T Get<T>(int i) => Items[i] is object v ? (T)v : default;

        public int Size() => Items.Count;
        public bool IsNull(int index) => Items[index] == null;
        public void AddNull() => Items.Add(null);
        public void AddBool(bool val) => Items.Add(val);
        public void AddByte(byte val) => Items.Add(val);
        public void AddShort(short val) => Items.Add(val);
        public void AddInt(int val) => Items.Add(val);
        public void AddLong(long val) => Items.Add(val);
        public void AddFloat(float val) => Items.Add(val);
        public void AddDouble(double val) => Items.Add(val);
        public void AddUtfString(string val) => Items.Add(val);
        public void AddBoolArray(bool[] val) => Items.Add(val);
        public void AddByteArray(ByteArray val) => Items.Add(val);
        public void AddShortArray(short[] val) => Items.Add(val);
        public void AddIntArray(int[] val) => Items.Add(val);
        public void AddLongArray(long[] val) => Items.Add(val);
        public void AddFloatArray(float[] val) => Items.Add(val);
        public void AddDoubleArray(double[] val) => Items.Add(val);
        public void AddUtfStringArray(string[] val) => Items.Add(val);
        public void AddSFSArray(ISFSArray val) => Items.Add(val);
        public void AddSFSObject(ISFSObject val) => Items.Add(val);
        public bool GetBool(int index) => Get<bool>(index);
        public byte GetByte(int index) => Get<byte>(index);
        public short GetShort(int index) => Get<short>(index);
        public int GetInt(int index) => Get<int>(index);
        public long GetLong(int index) => Get<long>(index);
        public float GetFloat(int index) => Get<float>(index);
        public double GetDouble(int index) => Get<double>(index);
        public string GetUtfString(int index) => Get<string>(index);
        public bool[] GetBoolArray(int index) => Get<bool[]>(index);
        public ByteArray GetByteArray(int index) => Get<ByteArray>(index);
        public short[] GetShortArray(int index) => Get<short[]>(index);
        public int[] GetIntArray(int index) => Get<int[]>(index);
        public long[] GetLongArray(int index) => Get<long[]>(index);
        public float[] GetFloatArray(int index) => Get<float[]>(index);
        public double[] GetDoubleArray(int index) => Get<double[]>(index);
        public string[] GetUtfStringArray(int index) => Get<string[]>(index);
        public ISFSArray GetSFSArray(int index) => Get<ISFSArray>(index);
        public ISFSObject GetSFSObject(int index) => Get<ISFSObject>(index);
    }
}
