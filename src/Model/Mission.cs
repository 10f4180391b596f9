/*
 * Describes one mission by type, id, goal, index and hidden flag, all stored as plain values. Only
 * the reward is kept Phantom-encrypted: it is decrypted on read and encrypted on write. The full
 * constructor sets the reward through its internal setter, so the value is encrypted there, and
 * the hidden flag defaults to false.
 */
using UnityEngine;

namespace Model
{
    public class Mission
    {
        static int value0Int = Phantom.encryptValue0Int;
        static int value1Int = Phantom.encryptValue1Int;

        Phantom phantom = new Phantom("Mission");

        /// <summary>
        /// Starts at Phantom.encryptValue0Int because the getter always decrypts the stored field.
        /// </summary>
        int _reward = value0Int;

        public MissionType type { get; set; }
        public string id { get; set; }
        public int goal { get; set; }
        public int reward 
        {
            get { return Decrypt(_reward); }
            internal set { _reward = Encrypt(value); }
        }
        public int index { get; set; }
        public bool hidden { get; set; }

        public Mission()
        {
        }

        public Mission(int index, MissionType type, string id, int goal, int reward, bool hidden = false)
        {
            this.type = type;
            this.id = id;
            this.goal = goal;
            this.reward = reward;
            this.index = index;
            this.hidden = hidden;
        }
        int Encrypt(int data)
        {
            return phantom.Encrypt(data);
        }

        int Decrypt(int data)
        {
            return phantom.Decrypt(data);
        }
    }
}
