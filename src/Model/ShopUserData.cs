/*
 * Holds the number of the last distance bonus in encrypted form. Reads decrypt it and internal
 * writes encrypt it. It starts at Phantom.encryptValue0Int because every read passes through
 * Decrypt.
 */
using UnityEngine;

namespace Model
{
    public class ShopUserData
    {
        static int value0Int = Phantom.encryptValue0Int;
        static int value1Int = Phantom.encryptValue1Int;

        Phantom phantom = new Phantom("ShopUserData");

        int _lastDistanceBonusNo = value0Int;

        public int lastDistanceBonusNo
        {
            get { return Decrypt(_lastDistanceBonusNo); }
            internal set { _lastDistanceBonusNo = Encrypt(value); }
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
