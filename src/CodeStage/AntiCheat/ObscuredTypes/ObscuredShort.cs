namespace CodeStage.AntiCheat.ObscuredTypes
{
    using Detectors;
    using System;

    /// <summary>
    /// Encrypted <c>short</c> wrapper. Use it as a drop-in replacement for the regular <b>short</b> variables to protect in-game currency, exp, etc.
    /// </summary>
    [Serializable]
    public struct ObscuredShort : IEquatable<ObscuredShort>
    {
        /// <summary>
        /// hiddenValue holds the number XORed with currentCryptoKey. fakeValue is a plain copy kept
        /// only while the detector runs, and 0 means no copy.
        /// </summary>
        private short currentCryptoKey;
        private short hiddenValue;
        private short fakeValue;
        private bool inited;

        // our new crypto key for new value assignments
        private static short key = 214;

        /// <summary>
        /// Expects an already encrypted value, since it records the current static key as the one
        /// used.
        /// </summary>
        private ObscuredShort(short value)
        {
            currentCryptoKey = key;
            hiddenValue = value;
            fakeValue = 0;
            inited = true;
        }

        /// <summary>
        /// Use to set / change crypto key manually 
        /// </summary>
        public static void SetNewCryptoKey(short newKey)
        {
            key = newKey;
        }

        /// <summary>
        /// Use only if you know what you are doing or you will get ruined values
        /// </summary>
        public void ApplyNewCryptoKey()
        {
            // The old value must be decrypted with currentCryptoKey before that field is
            // overwritten, or it could not be recovered.
            if (currentCryptoKey == key) return;

            // decrypting old value
            hiddenValue = EncryptDecrypt(InternalDecrypt(), key);

            // updating encryption key
            currentCryptoKey = key;
        }

        /// <summary>
        /// Encrypts / decrypts value using the current crypto key.
        /// </summary>
        public static short EncryptDecrypt(short value)
        {
            return EncryptDecrypt(value, 0);
        }

        /// <summary>
        /// Encrypts / decrypts value using passed cryptoKey
        /// </summary>
        public static short EncryptDecrypt(short value, short cryptoKey)
        {
            // A key of 0 means "use the static key", so 0 cannot serve as a key of its own. XOR
            // undoes itself: 5 ^ 214 = 211 and 211 ^ 214 = 5.
            if (cryptoKey == 0) return (short)(value ^ key);
            return (short)(value ^ cryptoKey);
        }

        /// <summary>
        /// Returns encrypted value as Int16.
        /// </summary>
        public short GetEncrypted()
        {
            ApplyNewCryptoKey();
            return hiddenValue;
        }

        /// <summary>
        /// Allows to set encrypted value directly.
        /// Consider this method as a little hacky.
        /// </summary>
        public void SetEncrypted(short encrypted)
        {
            hiddenValue = encrypted;
            if (ObscuredCheatingDetector.isTrackerAlive)
                fakeValue = InternalDecrypt();
        }

        private short InternalDecrypt()
        {
            // A default struct, such as an unassigned field, has inited false. Its first read
            // stores an encrypted zero under the current static key.
            if (!inited)
            {
                currentCryptoKey = ObscuredShort.key;
                hiddenValue = EncryptDecrypt(0);
                fakeValue = 0;
                inited = true;
            }

            short key = ObscuredShort.key;

            // Values encrypted before SetNewCryptoKey keep decrypting with their own key until
            // ApplyNewCryptoKey runs.
            if (currentCryptoKey != ObscuredShort.key)
                key = currentCryptoKey;

            short value = EncryptDecrypt(hiddenValue, key);

            if (ObscuredCheatingDetector.isTrackerAlive)
            {
                // A fake value of 0 counts as untracked, so a stored 0 is never checked.
                if (fakeValue != 0 && value != fakeValue)
                    ObscuredCheatingDetector.Instance.OnCheatingDetected();
            }

            return value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ObscuredShort)) return false;

            var obj1 = (ObscuredShort)obj;
            return hiddenValue == obj1.hiddenValue;
        }

        public bool Equals(ObscuredShort obj)
        {
            return hiddenValue == obj.hiddenValue;
        }

        public override string ToString()
        {
            return InternalDecrypt().ToString();
        }

        public string ToString(string format)
        {
            return InternalDecrypt().ToString(format);
        }

        public override int GetHashCode()
        {
            return InternalDecrypt().GetHashCode();
        }

        public string ToString(IFormatProvider provider)
        {
            return InternalDecrypt().ToString(provider);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return InternalDecrypt().ToString(format, provider);
        }

        /// <summary>
        /// Sets new encrypted value directly.
        /// </summary>
        public static implicit operator ObscuredShort(short value)
        {
            // Encrypts with the static key, matching the key the constructor records.
            var obscuredValue = new ObscuredShort(EncryptDecrypt(value));

            if (ObscuredCheatingDetector.isTrackerAlive)
                obscuredValue.fakeValue = value;

            return obscuredValue;
        }

        public static implicit operator short(ObscuredShort value)
        {
            return value.InternalDecrypt();
        }

        public static ObscuredShort operator ++(ObscuredShort operand)
        {
            // The cast wraps around, so 32767 + 1 gives -32768.
            short decrypted = (short)(operand.InternalDecrypt() + 1);
            operand.hiddenValue = EncryptDecrypt(decrypted, operand.currentCryptoKey);
            if (ObscuredCheatingDetector.isTrackerAlive)
                operand.fakeValue = decrypted;
            // The operand is a copy, and the language assigns this result back to the variable.
            return operand;
        }

        public static ObscuredShort operator --(ObscuredShort operand)
        {
            short decrypted = (short)(operand.InternalDecrypt() - 1);
            operand.hiddenValue = EncryptDecrypt(decrypted, operand.currentCryptoKey);
            if (ObscuredCheatingDetector.isTrackerAlive)
                operand.fakeValue = decrypted;
            return operand;
        }
    }
}
