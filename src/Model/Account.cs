using UnityEngine;

namespace Model
{
    public class Account
    {
        static float value0 = Phantom.encryptValue0;
        static float value1 = Phantom.encryptValue1;
        static int value0Int = Phantom.encryptValue0Int;
        static int value1Int = Phantom.encryptValue1Int;

        /// <summary>
        /// Every encrypted field of this object goes through this one instance, so a value must be
        /// read back through the same Account that wrote it.
        /// </summary>
        Phantom phantom = new Phantom("Account");

        /// <summary>
        /// Fields start at Phantom.encryptValue0Int rather than a literal because every getter
        /// decrypts whatever the field holds.
        /// </summary>
        int _lastClearStage = value0Int;
        int _lastPlayStage = value0Int;
        int _bestScore = value0Int;
        int _bestRun = value0Int;
        int _playCount = value0Int;
        int _coin = value0Int;
        int _bubbleCount = value0Int;
        int _extraAp = value0Int;

        public int lastClearStage
        {
            get { return Decrypt(_lastClearStage); }
            internal set { _lastClearStage = Encrypt(value); }
        }

        public int lastPlayStage
        {
            get { return Decrypt(_lastPlayStage); }
            internal set { _lastPlayStage = Encrypt(value); }
        }

        public int bestScore
        {
            get { return Decrypt(_bestScore); }
            internal set { _bestScore = Encrypt(value); }
        }

        public int bestRun
        {
            get { return Decrypt(_bestRun); }
            internal set { _bestRun = Encrypt(value); }
        }

        public int playCount
        {
            get { return Decrypt(_playCount); }
            internal set { _playCount = Encrypt(value); }
        }

        public int coin
        {
            get { return Decrypt(_coin); }
            internal set { _coin = Encrypt(value); }
        }

        public int bubbleCount
        {
            get { return Decrypt(_bubbleCount); }
            internal set { _bubbleCount = Encrypt(value); }
        }

        /// <summary>
        /// These time stamps and the flags below skip Phantom and are stored as they are.
        /// </summary>
        public long lastAdTimeInGame { get; set; }
        public long lastAdTimeInShop { get; set; }
        public long lastApTime { get; set; }

        public int extraAp
        {
            get { return Decrypt(_extraAp); }
            internal set { _extraAp = Encrypt(value); }
        }

        public bool recommended { get; set; }
        public bool hasMagnet { get; set; }
        public bool hasCoinBoost { get; set; }
        public bool likePage { get; set; }

        /// <summary>
        /// Thin wrappers over phantom; overload resolution picks the pair by argument type, so the
        /// int properties use the int versions.
        /// </summary>
        float Encrypt(float data)
        {
            return phantom.Encrypt(data);
        }

        float Decrypt(float data)
        {
            return phantom.Decrypt(data);
        }

        int Encrypt(int data)
        {
            return phantom.Encrypt(data);
        }

        int Decrypt(int data)
        {
            return phantom.Decrypt(data);
        }

        long Encrypt(long data)
        {
            return phantom.Encrypt(data);
        }

        long Decrypt(long data)
        {
            return phantom.Decrypt(data);
        }
    }
}
