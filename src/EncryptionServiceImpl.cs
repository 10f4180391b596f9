/*
 * Turns strings into Base64 ciphertext and back with TripleDES in ECB mode and PKCS7 padding,
 * keyed by the MD5 hash of a key string. While useEncyption is false, both public methods return
 * their input unchanged. The key starts as a built-in string until Initialize replaces it. The
 * public Encrypt and Decrypt always pass true for hashing, so both sides derive the same 16-byte
 * key from the same string. Decrypt returns an empty string instead of throwing when its input
 * can't be decoded or decrypted.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class EncryptionServiceImpl : Singleton<EncryptionServiceImpl>, EncryptionService
{
    private string key = "DEFAULT_ENCRYPTION_KEY";
    
    public EncryptionServiceImpl()
    {
        // Encryption starts off, so Encrypt and Decrypt act as identity functions until a caller
        // sets useEncyption to true.
        useEncyption = false;
    }

    public bool useEncyption {
        get; set;
    }
    
    /// <summary>
    /// Replaces the key for every later call, so text encrypted under the previous key no longer
    /// decrypts to its original content.
    /// </summary>
    public void Initialize(string key)
    {
        this.key = key;
    }

    public string Encrypt(string plainText)
    {
        if (useEncyption == false)
            return plainText;

        return Encrypt(key, plainText, true);
    }
    
    public string Decrypt(string cypherString)
    {
        if (useEncyption == false)
            return cypherString;

        return Decrypt(key, cypherString, true);
    }
    
    private string Encrypt(string key, string ToEncrypt, bool useHasing)
    {
        byte[] keyArray;
        byte[] Results;

        UTF8Encoding utf8 = new UTF8Encoding();
        byte[] toEncryptArray = utf8.GetBytes(ToEncrypt);

        // An MD5 hash is always 16 bytes, a valid TripleDES key length, whatever the key string's
        // length; the unhashed branch works only when the key's UTF-8 bytes are 16 or 24 long.
        if (useHasing)
        {
            MD5CryptoServiceProvider hashing = new MD5CryptoServiceProvider();
            keyArray = hashing.ComputeHash(utf8.GetBytes(key));
            hashing.Clear();
        }
        else
        {
            keyArray = utf8.GetBytes(key);
        }

        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        tdes.Key = keyArray;
        // ECB uses no IV, so the ciphertext is just the transformed bytes and Decrypt needs
        // nothing but the same key.
        tdes.Mode = CipherMode.ECB;
        tdes.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = tdes.CreateEncryptor();
        Results = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        
        tdes.Clear();
        
        // PKCS7 pads to the next multiple of 8 bytes, always adding at least one byte: 5 input
        // bytes become 8 and 8 become 16 before Base64 encoding.
        return Convert.ToBase64String(Results, 0, Results.Length);
    }

    private string Decrypt(string key, string cypherString, bool useHasing)
    {
        byte[] keyArray;

        if (useHasing)
        {
            MD5CryptoServiceProvider hashing = new MD5CryptoServiceProvider();
            keyArray = hashing.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
            hashing.Clear();
        }
        else
        {
            keyArray = UTF8Encoding.UTF8.GetBytes(key);
        }

        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        tdes.Key = keyArray;
        tdes.Mode = CipherMode.ECB;
        tdes.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = tdes.CreateDecryptor();
        
        try
        {
            // A malformed Base64 string or a padding mismatch from a different key throws here,
            // and the catch turns either case into an empty-string result.
            byte[] toDecryptArray = Convert.FromBase64String(cypherString);
            byte[] Results = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(Results, 0, Results.Length);
        }
        catch (Exception)
        {
        }
        return string.Empty;
    }
}
