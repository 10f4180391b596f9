using System;

/// <summary>
/// Hides values in memory (against memory editors): fields hold Encrypt(value), never the value.
/// The keys are static, chosen at random once per process, so any instance decrypts what another
/// encrypted.
/// </summary>
public class Phantom
{
	static readonly int intKey;
	static readonly long longKey;
	/// <summary>
	/// Only the 23 mantissa bits, so sign and exponent stay and a finite float stays finite.
	/// </summary>
	static readonly int floatKey;

	static Phantom()
	{
		Random random = new Random();
		intKey = NonZero(random);
		longKey = ((long)NonZero(random) << 32) | (uint)NonZero(random);
		floatKey = NonZero(random) & 0x007FFFFF;
		if (floatKey == 0)
			floatKey = 0x00555555;
	}

	static int NonZero(Random random)
	{
		int value = 0;
		while (value == 0)
			value = random.Next(int.MinValue, int.MaxValue);
		return value;
	}

	/// <summary>
	/// Hidden forms of 0 and 1, for field initialisers.
	/// </summary>
	public static float encryptValue0 { get { return EncryptFloat(0f); } }
	public static float encryptValue1 { get { return EncryptFloat(1f); } }
	public static int encryptValue0Int { get { return 0 ^ intKey; } }
	public static int encryptValue1Int { get { return 1 ^ intKey; } }

	public string name { get; private set; }

	public Phantom(string name)
	{
		this.name = name;
	}

	public int Encrypt(int data) { return data ^ intKey; }
	public int Decrypt(int data) { return data ^ intKey; }
	public long Encrypt(long data) { return data ^ longKey; }
	public long Decrypt(long data) { return data ^ longKey; }
	public float Encrypt(float data) { return EncryptFloat(data); }
	public float Decrypt(float data) { return EncryptFloat(data); }

	/// <summary>
	/// XOR is its own inverse, so this both hides and reveals.
	/// </summary>
	static float EncryptFloat(float data)
	{
		int bits = BitConverter.SingleToInt32Bits(data);
		return BitConverter.Int32BitsToSingle(bits ^ floatKey);
	}
}
