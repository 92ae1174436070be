// Stand-in for the anti-cheat library CodeStage.AntiCheat: the obscured types keep their value
// encrypted under a key (XOR, as src/'s ObscuredShort does) and read it back; the detector
// compares against a plain copy while it runs.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.Detectors
{
    /// <summary>
    /// A plain class holding a flag. The library's detector is a component started with a callback
    /// that it calls on detection; here a mismatch only sets cheatingDetected.
    /// </summary>
    public class ObscuredCheatingDetector
    {
        public static bool isTrackerAlive;
        static ObscuredCheatingDetector instance;
        public static ObscuredCheatingDetector Instance { get { return instance ?? (instance = new ObscuredCheatingDetector()); } }
        /// <summary>Set when a value read back differs from its plain copy.</summary>
        public bool cheatingDetected;
        public void OnCheatingDetected() { cheatingDetected = true; }
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
    {
        static int cryptoKey = 444444;
        int currentCryptoKey, hiddenValue, fakeValue;
        bool inited;

        ObscuredInt(int encrypted) { currentCryptoKey = cryptoKey; hiddenValue = encrypted; fakeValue = 0; inited = true; }

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }
        public static int Encrypt(int value, int key) { return value ^ key; }

        public void ApplyNewCryptoKey()
        {
            if (currentCryptoKey == cryptoKey) return;
            hiddenValue = Encrypt(InternalDecrypt(), cryptoKey);
            currentCryptoKey = cryptoKey;
        }

        int InternalDecrypt()
        {
            if (!inited) { currentCryptoKey = cryptoKey; hiddenValue = Encrypt(0, cryptoKey); inited = true; }
            int value = Encrypt(hiddenValue, currentCryptoKey);
            if (ObscuredCheatingDetector.isTrackerAlive && fakeValue != 0 && value != fakeValue)
                ObscuredCheatingDetector.Instance.OnCheatingDetected();
            return value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            var o = new ObscuredInt(Encrypt(value, cryptoKey));
            if (ObscuredCheatingDetector.isTrackerAlive) o.fakeValue = value;
            return o;
        }
        public static implicit operator int(ObscuredInt value) { return value.InternalDecrypt(); }
        public static ObscuredInt operator ++(ObscuredInt o) { return o.InternalDecrypt() + 1; }
        public static ObscuredInt operator --(ObscuredInt o) { return o.InternalDecrypt() - 1; }

        public bool Equals(ObscuredInt o) { return InternalDecrypt() == o.InternalDecrypt(); }
        public override bool Equals(object o) { return o is ObscuredInt && Equals((ObscuredInt)o); }
        public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
        public override string ToString() { return InternalDecrypt().ToString(); }
        public string ToString(string format) { return InternalDecrypt().ToString(format); }
        public string ToString(string format, IFormatProvider provider) { return InternalDecrypt().ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        static int cryptoKey = 230887;
        int currentCryptoKey, hiddenValue;
        float fakeValue;
        bool inited;

        ObscuredFloat(int encrypted) { currentCryptoKey = cryptoKey; hiddenValue = encrypted; fakeValue = 0; inited = true; }

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }
        static int Encrypt(float value, int key) { return BitConverter.ToInt32(BitConverter.GetBytes(value), 0) ^ key; }
        static float Decrypt(int hidden, int key) { return BitConverter.ToSingle(BitConverter.GetBytes(hidden ^ key), 0); }

        public void ApplyNewCryptoKey()
        {
            if (currentCryptoKey == cryptoKey) return;
            hiddenValue = Encrypt(InternalDecrypt(), cryptoKey);
            currentCryptoKey = cryptoKey;
        }

        float InternalDecrypt()
        {
            if (!inited) { currentCryptoKey = cryptoKey; hiddenValue = Encrypt(0f, cryptoKey); inited = true; }
            float value = Decrypt(hiddenValue, currentCryptoKey);
            if (ObscuredCheatingDetector.isTrackerAlive && fakeValue != 0 && Math.Abs(value - fakeValue) > 1e-6f)
                ObscuredCheatingDetector.Instance.OnCheatingDetected();
            return value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            var o = new ObscuredFloat(Encrypt(value, cryptoKey));
            if (ObscuredCheatingDetector.isTrackerAlive) o.fakeValue = value;
            return o;
        }
        public static implicit operator float(ObscuredFloat value) { return value.InternalDecrypt(); }

        public bool Equals(ObscuredFloat o) { return InternalDecrypt().Equals(o.InternalDecrypt()); }
        public override bool Equals(object o) { return o is ObscuredFloat && Equals((ObscuredFloat)o); }
        public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
        public override string ToString() { return InternalDecrypt().ToString(); }
        public string ToString(string format) { return InternalDecrypt().ToString(format); }
        public string ToString(string format, IFormatProvider provider) { return InternalDecrypt().ToString(format, provider); }
    }

    [Serializable]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        static string cryptoKey = "4441";
        readonly string currentCryptoKey;
        readonly char[] hiddenValue;

        ObscuredString(string value) { currentCryptoKey = cryptoKey; hiddenValue = Encrypt(value, currentCryptoKey); }

        public static void SetNewCryptoKey(string newKey) { cryptoKey = newKey; }
        static char[] Encrypt(string value, string key)
        {
            char[] r = new char[value.Length];
            for (int i = 0; i < value.Length; i++) r[i] = (char)(value[i] ^ key[i % key.Length]);
            return r;
        }
        string InternalDecrypt() { return new string(Encrypt(new string(hiddenValue), currentCryptoKey)); }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.InternalDecrypt(); }
        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }

        public bool Equals(ObscuredString o) { return !ReferenceEquals(o, null) && InternalDecrypt() == o.InternalDecrypt(); }
        public override bool Equals(object o) { return Equals(o as ObscuredString); }
        public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
        public override string ToString() { return InternalDecrypt(); }
    }
}
