/*
 * Keeps the current level's state in static fields shared across the program, and fills the tile
 * array and score from a level stored as JSON text.
 */
using UnityEngine;


using SimpleJSON;

public class TmpData  {
	
    public static int _iLevelReference;
    public static int _iLevelId;

    public static int _iEarnedStars;

    public static int _iUblockedCharID;

    public static bool _bClassic;

    public static string _sPath;

    public static int[] _iGameObj;
    public static int _iScore;

	/// <summary>
	/// Resets only _iLevelId, to -999; every other field keeps its value.
	/// </summary>
	public static void resetTmpData() {
      _iLevelId = -999;
    }

    /// <summary>
    /// Returns false when "tiles" or "score" is absent. Tiles are copied first, so a level without
    /// a score still leaves _iGameObj replaced.
    /// </summary>
    public static bool createLoadedWorld(string _sLevel) {

      JSONNode node = JSONNode.Parse(_sLevel);
      if(node["tiles"] != null) {
        _iGameObj = new int[node["tiles"].Count];

        for(int i = 0; i < node["tiles"].Count; i++) {
          _iGameObj[i] = node["tiles"][i].AsInt;
        }
      }
      else {
        return false;
      }

      if(node["score"] != null) {
        _iScore = node["score"].AsInt;
      }
      else {
        return false;
      }

      return true;
    }
}
