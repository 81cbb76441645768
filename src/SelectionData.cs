/*
 * Stores game progress and settings in Unity PlayerPrefs, each under a string key built from the
 * constants below, often with a level number, character index or level name appended. Every write
 * is followed at once by PlayerPrefs.Save, so each change reaches storage straight away.
 * PlayerPrefs.GetInt reads a missing key as 0, so with these constants an unset key reads as
 * locked, as enabled, or as tutorial not yet done. Level unlock and completion keys also depend on
 * the mode read from ChangeMode.instance. Two static helpers turn a string into Base64 Rijndael
 * ciphertext and back again.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System;
using System.Text;

public class SelectionData {
	public static string _LEVEL_TUTORIAL = "tutorial";

	public static string _LEVEL_CLASSIC_SCORE = "classic";
	public static string _LEVEL_STORY_SCORE = "story";
	public static string _LEVEL_CLASSIC = "level_classic";
	public static string _LEVEL_STORY = "level_story";
	public static string _LEVEL_MAX_TILE = "maxTile";
	/// <summary>
	/// Prefix joined with a level name, so level "story" is kept under "bestWarriorstory".
	/// </summary>
	public static string _WARRIOR_BEST = "bestWarrior";

	public static string _WARRIOR_ACHVIEVEMENT = "warrior";
	/// <summary>
	/// Flag that lets setAchievementData seed its values once: it is 1 after seeding, and
	/// ClearAchievementData sets it back to 0.
	/// </summary>
	private static string _WARRIOR_INIT = "warrior_init";
	private static string _WARRIOR = "newCharacter";

	public static string _WARRIOR_SHOWED = "characterShowed";
	public static int _WARRIOR_NEW = 1;
	public static int _WARRIOR_DEFAULT = 0;
	public static string _WARRIOR_FIRST = "firstCharacter";

	public static string _CHARACTER = "character";
	/// <summary>
	/// Same key as _CHARACTER: the selected character index is kept under "character" alone, while
	/// unlock flags use "character" plus an index, such as "character3".
	/// </summary>
	public static string _CHARACTER_SELECTED = "character";

	public static string _STARS = "earnedStar";


	public static string _MUSIC = "music";
	public static string _SOUNDS = "souds";
	/// <summary>
	/// Enabled is stored as 0, so a music or sound key never written, which GetInt reads as 0,
	/// counts as enabled.
	/// </summary>
	public static int _ENABLED = 0;
	public static int _DISABLED = 1;

	/// <summary>
	/// Unset character keys read as 0, which is locked; the level checks compare against 1
	/// (unlocked) or 2 (completed), each under its own key prefix.
	/// </summary>
	public static int _LOCKED = 0;
	public static int _UNLOCKED = 1;
	public static int _COMPLETED = 2;

	/// <summary>
	/// Fifty values, starting at 35 and rising by 25 up to 1260. The array length sets how many
	/// characters LockAllCharacters resets, and its first thirteen values seed the achievement
	/// keys.
	/// </summary>
	public static int[] _CHARACTER_DATA = new int[]{35,60,85,110,135,160,185,210,235,260,285,310,335,360,385,410,435,460,485,510,535,560,585,610,635,660,685,710,735,760,785,810,835,860,885,910,935,960,985,1010,1035,1060,1085,1110,1135,1160,1185,1210,1235,1260};
	/// <summary>
	/// Shared by Encrypt and Decrypt and overwritten by each call with the ASCII bytes of the
	/// vector argument.
	/// </summary>
	private static byte[] _byInitVectorBytes;

	public SelectionData(){
	}

	// Encrypt a string
	public static string Encrypt(string _sPlainTxt, string _sPassword, string _sVector, int _iBytes, int _iOffset) {
		string sResult = "";

		// Get our byte-arrays
		byte[] byPlainTextBytes = Encoding.UTF8.GetBytes(_sPlainTxt);
		// Derives the key from the password with no salt, so the same password and byte count
		// always give the same key. Decrypt needs the same password, vector and _iBytes to read
		// the result back, and _iBytes must be a size Rijndael accepts (16, 24 or 32), or
		// CreateEncryptor throws.
		PasswordDeriveBytes passwordPass = new PasswordDeriveBytes(_sPassword, null);
		byte[] byKeyBytes = passwordPass.GetBytes(_iBytes);
		// The ASCII length of the vector must equal the block size, 16 bytes by default, for
		// example a 16-character string.
		_byInitVectorBytes = Encoding.ASCII.GetBytes(_sVector);

		// Encrypt our plain text
		using (var p_objRijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC}) {
			using (var p_objICryptoTransform = p_objRijndaelManaged.CreateEncryptor(byKeyBytes, _byInitVectorBytes)) {
				using (var p_objMemoryStream = new MemoryStream()) {
					using (var p_objCryptoStream = new CryptoStream(p_objMemoryStream, p_objICryptoTransform, CryptoStreamMode.Write)) {
						p_objCryptoStream.Write(byPlainTextBytes, _iOffset, byPlainTextBytes.Length);
						// Flushing writes the padded last block; reading the memory stream before
						// this point would miss it.
						p_objCryptoStream.FlushFinalBlock();
						byte[] byCipherTextBytes = p_objMemoryStream.ToArray();
						sResult = Convert.ToBase64String(byCipherTextBytes);

					}
				}
			}
		}

		return sResult;
	}

	// Decrypt a string
	public static string Decrypt(string _sCipherTxt, string _sPassword, string _sVector, int _iBytes, int _iOffset) {
		string sResult = "";

		// Get our byte-arrays
		byte[] byCipherTextBytes = Convert.FromBase64String(_sCipherTxt);
		PasswordDeriveBytes passworddriv = new PasswordDeriveBytes(_sPassword, null);
		byte[] byKeyBytes = passworddriv.GetBytes(_iBytes);
		_byInitVectorBytes = Encoding.ASCII.GetBytes(_sVector);

		// Decrypt our cipher text
		using (var p_objRijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC }) {
			using (var p_objICryptoTransform = p_objRijndaelManaged.CreateDecryptor(byKeyBytes, _byInitVectorBytes)) {
				using (var p_objMemoryStream = new MemoryStream(byCipherTextBytes)) {
					// A wrong key or vector usually fails the padding check while reading, and
					// then a CryptographicException is thrown.
					using (var p_objCryptoStream = new CryptoStream(p_objMemoryStream, p_objICryptoTransform, CryptoStreamMode.Read)) {
						// The ciphertext length is enough room for the plaintext, because padding
						// only adds bytes.
						byte[] byPlainTextBytes = new byte[byCipherTextBytes.Length];
						// A read may return fewer bytes than asked, so it goes on until the stream ends.
						int bytesRead = 0, iRead;
						while ((iRead = p_objCryptoStream.Read(byPlainTextBytes, _iOffset + bytesRead, byPlainTextBytes.Length - bytesRead)) > 0)
							bytesRead += iRead;
						// Only the bytes actually read are decoded, so the unused tail of the
						// buffer adds no zero characters to the result.
						sResult = Encoding.UTF8.GetString(byPlainTextBytes, _iOffset, bytesRead);
					}
				}
			}
		}

		return (sResult);
	}

	public static void SaveMyBestWarrior(string _sLevelName, int _iValue){
		PlayerPrefs.SetInt(_WARRIOR_BEST+_sLevelName, _iValue);
		PlayerPrefs.Save();
	}
	
	public static int LoadMyBestWarrior(string _sLevelName){
		return PlayerPrefs.GetInt(_WARRIOR_BEST+_sLevelName);
	}
	
	public static bool IsMyBestWarrior(string _sLevelName){
		// A missing key reads as 0, so a level with no saved value gives false.
		return ((LoadMyBestWarrior(_sLevelName) > 0)?true: false);
	}

	public static void SaveTutorial(){
		PlayerPrefs.SetInt(_LEVEL_TUTORIAL, 1);
		PlayerPrefs.Save();
	}

	public static bool LoadTurorial(){
		// True until SaveTutorial has stored 1 under the tutorial key.
		if (PlayerPrefs.GetInt(_LEVEL_TUTORIAL)==0)
			return true;
				else
			return false;
	}

	public static void SaveLevelScore(string _sLevel, int _iScore){
		PlayerPrefs.SetInt(_sLevel, _iScore);
		PlayerPrefs.Save();
	}
	
	public static int LoadLevelScore(string _sLevel){
		return PlayerPrefs.GetInt(_sLevel);
	}
	
	public static void SaveLevel(string _sLevelName, string _sLevel){
		PlayerPrefs.SetString(_sLevelName, _sLevel);
		PlayerPrefs.Save();
	}
	
	public static string LoadLevel(string _sLevelName){
		return PlayerPrefs.GetString(_sLevelName);
	}

	public static void ClearLevel(string _sLevelName){
		// Writes the integer -1, so LoadLevelScore on the same key then returns -1.
		PlayerPrefs.SetInt(_sLevelName, -1);
		PlayerPrefs.Save();
	}

	public static void SaveWarrior(string _sWarriorName, int _iValue){
		PlayerPrefs.SetInt(_sWarriorName, _iValue);
		PlayerPrefs.Save();
	}

	public static int LoadWarrior(string _sWarriorName){
		return PlayerPrefs.GetInt(_sWarriorName);
	}

	public static bool save(){
		return false;
	}
	
	public static bool load(){
		return false;
	}
	
	#region ACHIEVEMENTS
	
	public static void SaveAchievement(int _iValue){
		PlayerPrefs.SetInt(_WARRIOR, _iValue);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// An instance method, unlike the rest, so calling it or LoadMaxTile needs a SelectionData
	/// object.
	/// </summary>
	public void SaveMaxTile(int _iValue){
		PlayerPrefs.SetInt(_LEVEL_MAX_TILE, _iValue);
		PlayerPrefs.Save();	
	}

	public int LoadMaxTile(){
		return PlayerPrefs.GetInt(_LEVEL_MAX_TILE);
	}

	public static bool LoadFirstCharacter(){
		return ((PlayerPrefs.GetInt(_WARRIOR_FIRST)==1)?true:false);
	}

	public static void SaveFirstCharacter(){
		PlayerPrefs.SetInt(_WARRIOR_FIRST, 1);
		PlayerPrefs.Save();	
	}

	/// <summary>
	/// Reads 0 for a name never stored; SaveShowedCharacter(name) stores 1, and the two-argument
	/// overload stores any value.
	/// </summary>
	public static int LoadShowedCharacter(string _sWarriorName){
		return PlayerPrefs.GetInt(_sWarriorName);
	}

	public static void SaveShowedCharacter(string _sWarriorName){
		PlayerPrefs.SetInt(_sWarriorName, 1);
		PlayerPrefs.Save();
	}
	
	public static bool LoadLevelUnlocked(int _iLevelNum){
		// The key prefix follows the current mode: challenge, reverse and swap each have their
		// own, and any other mode uses the Arcade prefix. Level 3 in reverse mode, for example, is
		// read from "unlocked_rev3".
		if (ChangeMode.instance._emode == ChangeMode.mode.challenge){
			return (PlayerPrefs.GetInt("unlocked_ch"+_iLevelNum) == _UNLOCKED)?true:false;
		}else if (ChangeMode.instance._emode == ChangeMode.mode.reverse){
			return (PlayerPrefs.GetInt("unlocked_rev"+_iLevelNum) == _UNLOCKED)?true:false;
		}else if (ChangeMode.instance._emode == ChangeMode.mode.swap){
			return (PlayerPrefs.GetInt("unlocked_swap"+_iLevelNum) == _UNLOCKED)?true:false;
		}else{
			return (PlayerPrefs.GetInt("unlocked_Arcade"+_iLevelNum) == _UNLOCKED)?true:false;
		}
	}
	
	/// <summary>
	/// Must run in the same mode as the later LoadLevelUnlocked call, since the mode picks the key.
	/// </summary>
	public static void SaveLevelUnlocked(int _iLevelNum){
		if (ChangeMode.instance._emode == ChangeMode.mode.challenge){
			PlayerPrefs.SetInt("unlocked_ch"+_iLevelNum, _UNLOCKED);
		}else if (ChangeMode.instance._emode == ChangeMode.mode.reverse){
			PlayerPrefs.SetInt("unlocked_rev"+_iLevelNum, _UNLOCKED);
		}else if (ChangeMode.instance._emode == ChangeMode.mode.swap){
			PlayerPrefs.SetInt("unlocked_swap"+_iLevelNum, _UNLOCKED);
		}else{
			PlayerPrefs.SetInt("unlocked_Arcade"+_iLevelNum, _UNLOCKED);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Uses the "completed_" prefixes with the same mode choice, so completion is stored apart from
	/// the unlock flag.
	/// </summary>
	public static bool LoadLevelCompleted(int _iLevelNum){
		if (ChangeMode.instance._emode == ChangeMode.mode.challenge){
			return (PlayerPrefs.GetInt("completed_ch"+_iLevelNum) == _COMPLETED)?true:false;
		}else if (ChangeMode.instance._emode == ChangeMode.mode.reverse){
			return (PlayerPrefs.GetInt("completed_rev"+_iLevelNum) == _COMPLETED)?true:false;
		}else if (ChangeMode.instance._emode == ChangeMode.mode.swap){
			return (PlayerPrefs.GetInt("completed_swap"+_iLevelNum) == _COMPLETED)?true:false;
		}else{
			return (PlayerPrefs.GetInt("completed_Arcade"+_iLevelNum) == _COMPLETED)?true:false;
		}
	}

	public static bool IsCharacterUnlocked(int _iValue){
		// Character 3 is checked under "character3"; a missing key reads as locked.
		return (PlayerPrefs.GetInt(_CHARACTER+_iValue) == _UNLOCKED)?true:false;
	}
	
	public static void SaveUblockedCharacter(int _iValue){
		PlayerPrefs.SetInt(_CHARACTER+_iValue, _UNLOCKED);
		PlayerPrefs.Save();
	}

	public static void LockAllCharacters(){
		// Writes the locked value for indices 0 to 49, one per _CHARACTER_DATA entry; the single
		// Save after the loop stores all fifty.
		for (int i=0; i<_CHARACTER_DATA.Length; i++)
		PlayerPrefs.SetInt(_CHARACTER+i, _LOCKED);
		PlayerPrefs.Save();
	}

	public static int LoadSelectedCharacter(){
		return PlayerPrefs.GetInt(_CHARACTER_SELECTED);
	}

	public static void SaveSelectedCharacter(int _iValue){
		PlayerPrefs.SetInt(_CHARACTER_SELECTED, _iValue);
		PlayerPrefs.Save();
	}

	public static void SaveLevelCompleted(int _iLevelNum){
		if (ChangeMode.instance._emode == ChangeMode.mode.challenge){
			PlayerPrefs.SetInt("completed_ch"+_iLevelNum, _COMPLETED);
		}else if (ChangeMode.instance._emode == ChangeMode.mode.reverse){
			PlayerPrefs.SetInt("completed_rev"+_iLevelNum, _COMPLETED);
		}else if (ChangeMode.instance._emode == ChangeMode.mode.swap){
			PlayerPrefs.SetInt("completed_swap"+_iLevelNum, _COMPLETED);
		}else{
			PlayerPrefs.SetInt("completed_Arcade"+_iLevelNum, _COMPLETED);
		}
		PlayerPrefs.Save();
	}

	public static void SaveShowedCharacter(string _sWarriorName, int _iValue){
		PlayerPrefs.SetInt(_sWarriorName, _iValue);
		PlayerPrefs.Save();
	}

	public static int LoadEarnedStas(){
		return PlayerPrefs.GetInt(_STARS);
	}

	public static void SaveEarnedStars(int _iValue){
		PlayerPrefs.SetInt(_STARS, _iValue);
		PlayerPrefs.Save();
	}

	public static bool LoadMusicSettings(){
		// True when the stored value is _ENABLED (0), so music is on at first launch.
		return ((PlayerPrefs.GetInt(_MUSIC) == _ENABLED)?true:false);
	}

	public static bool LoadSoundsSettings(){
		return (PlayerPrefs.GetInt(_SOUNDS) == _ENABLED)?true:false;
	}

	public static void SaveMusicSettings(int _iVale){
		PlayerPrefs.SetInt(_MUSIC, _iVale);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Writes the sound setting under the sounds key; the parameterless overload reads it back.
	/// </summary>
	public static void LoadSoundsSettings(int _iVale){
		PlayerPrefs.SetInt(_SOUNDS, _iVale);
		PlayerPrefs.Save();
	}

	public static void ClearAchievementData(){
		// Setting the flag to 0 before calling setAchievementData makes that call write the seeded
		// values again.
		PlayerPrefs.SetInt(_WARRIOR_INIT,0);
		PlayerPrefs.Save();
		setAchievementData();
	}

	public static void ClearFirstWarrior(){
		PlayerPrefs.SetInt(_WARRIOR_FIRST,0);
		PlayerPrefs.Save();
	}

	public static void setAchievementData(){
		// Runs only while the flag is 0, so later calls leave saved achievement values unchanged.
		if (PlayerPrefs.GetInt(_WARRIOR_INIT) == 0){
			PlayerPrefs.SetInt(_WARRIOR_INIT,1);
			// Copies the first thirteen entries, so "warrior0" gets 35 and "warrior12" gets 35 +
			// 12 × 25 = 335.
			for (int i=0;i<13;i++){
				PlayerPrefs.SetInt(_WARRIOR_ACHVIEVEMENT+i, _CHARACTER_DATA[i]);
			}
			PlayerPrefs.Save();
		}
	}

	#endregion ACHIEVEMENTS
}
