using System.Collections;

/// <summary>
/// Texts of the game in the player's language (en, ko, ja).
/// </summary>
public interface StringBundleService
{
	/// <summary>
	/// "en", "ko" or "ja".
	/// </summary>
	string language { get; }

	IEnumerator Initialize();
	/// <summary>
	/// The text of the key in the current language, else in English, else the key itself.
	/// </summary>
	string Get(string key);
}
