/*
 * Holds game messages in a lazily created singleton: one table of default messages keyed by index
 * and one table of per-object messages keyed by name, each entry carrying text and a can-find
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjDataBase {

    private static ObjDataBase _instance;

    public static ObjDataBase instance {
        get {
            if ( _instance == null ) {
                _instance = new ObjDataBase ();
            }

            return _instance;
        }
    }

    Dictionary<int, string> defaultMessage_dic = new Dictionary<int, string> ();
    Dictionary<string, ObjMessage> objMessage_dic = new Dictionary<string, ObjMessage> ();

    public string GetDefaultMessage() {
        // The int overload of Random.Range excludes its upper bound, so keys must run 0 to
        // Count-1. An empty table gives 0 and the lookup throws.
        int rand = Random.Range ( 0, defaultMessage_dic.Count );

        return defaultMessage_dic [ rand ];
    }

    public bool IsExistMessage( string name, bool b_isCanFind ) {
        // Matches only when the name exists and its stored flag equals the one asked for.
        if ( objMessage_dic.ContainsKey ( name ) == true && objMessage_dic [ name ].b_isCanFind == b_isCanFind )
            return true;

        return false;
    }

    public string GetMessage( string name ) {
        return objMessage_dic [ name ].data;
    }
}
