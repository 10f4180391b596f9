/// <summary>
/// Encrypts and decrypts save-file text; with useEncyption off the text passes unchanged.
/// </summary>
public interface EncryptionService
{
	bool useEncyption { get; set; }

	void Initialize(string key);
	string Encrypt(string plainText);
	string Decrypt(string cypherString);
}
