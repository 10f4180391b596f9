/*
 * Stores one distance bonus entry as three Phantom-encrypted ints: number, bonus and price. Each
 * read decrypts and each write encrypts. The parameterless constructor leaves all three fields at
 * Phantom.encryptValue0Int. The three-argument constructor assigns through the internal setters,
 * so each value is already encrypted once construction finishes.
 */
using UnityEngine;

namespace Model
{
    public class DistanceBonus
    {
        static int value0Int = Phantom.encryptValue0Int;
        static int value1Int = Phantom.encryptValue1Int;

        /// <summary>
        /// Created with the same name string, "Account", that Account passes to its own Phantom.
        /// </summary>
        Phantom phantom = new Phantom("Account");

        int _no = value0Int;
        int _bonus = value0Int;
        int _price = value0Int;

        public int no
        {
            get { return Decrypt(_no); }
            internal set { _no = Encrypt(value); }
        }

        public int bonus
        {
            get { return Decrypt(_bonus); }
            internal set { _bonus = Encrypt(value); }
        }

        public int price
        {
            get { return Decrypt(_price); }
            internal set { _price = Encrypt(value); }
        }

        public DistanceBonus()
        {
        }

        public DistanceBonus(int no, int bonus, int price)
        {
            this.no = no;
            this.bonus = bonus;
            this.price = price;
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
