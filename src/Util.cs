/*
 * Offers static logging helpers that prefix each message with a script and method name, and write
 * to the Unity console only when _bEnableLogging is true.
 */
using SimpleJSON;

using UnityEngine;
using System;

public class Util : ScriptableObject {
    public Util() {}
    /// <summary>
    /// A bool auto-property starts false, so nothing is logged until a caller sets it.
    /// </summary>
    public static bool _bEnableLogging { get; set; }

    public static void WriteError(string _sScript = "Undefined", string _sMethod = "Undefined", string _sMessage = "Test Error") {
      if(_bEnableLogging) 
        Debug.LogError(_sScript + " - " + _sMethod + " - " + _sMessage);
    }

    /// <summary>
    /// Logs at the same info level as WriteLog, not as an error.
    /// </summary>
    public static void WriteException(string _sScript = "Undefined", string _sMethod = "Undefined", string _sMessage = "Test Exception") {
      if(_bEnableLogging) 
        Debug.Log(_sScript + " - " + _sMethod + " - " + _sMessage);
    }

    public static void WriteLog(string _sScript = "Undefined", string _sMethod = "Undefined", string _sMessage = "Test Log") {
      if(_bEnableLogging) 
        Debug.Log(_sScript + " - " + _sMethod + " - " + _sMessage);
    }

    public static void WriteWarning(string _sScript = "Undefined", string _sMethod = "Undefined", string _sMessage = "Test Warning") {
      if(_bEnableLogging) 
        Debug.LogWarning(_sScript + " - " + _sMethod + " - " + _sMessage);
    }
}
