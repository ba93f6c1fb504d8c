using System.Collections.Generic;
using SelbeRix.Utils.SimpleJSON;
using UnityEngine;
using SelbeRix.Facebook;

/// <summary>
/// Compares the fields named by subclasses between the local save and the server copy, copying each
/// newer value the other way.
/// </summary>
public abstract class HiSyncDataController
{
    public void CompareAndSyncData()
    {
        // With no fields of interest, no server request is made.
        List<string> allFields = GetInerestingFields();
        if (allFields != null && allFields.Count > 0)
        {
            var id = FacebookService.GetUserId();
            FacebookService.GetUserAllFBData(id, OnNumberTypeDataGet);
        }
    }

    /// <summary>
    /// Fields are read from the list again because the callback runs later and may see a different
    /// list.
    /// </summary>
    private void OnNumberTypeDataGet(string jsonText)
    {
        List<string> allFields = GetInerestingFields();
        if (allFields == null || allFields.Count == 0)
            return;

        Dictionary<string, string> dicServerUpdateFields = new Dictionary<string, string>();
        Dictionary<string, string> dicLocalUpdateFields = new Dictionary<string, string>();

        JSONNode jsonData = JSONNode.Parse(jsonText);
        string userId = FacebookService.GetUserId();

        if (jsonData == null)
        {
            return;
        }

        // Only the entry under the current user id is used; other keys in "response" are ignored.
        if (jsonData["response"] != null && jsonData["response"].Keys != null)
        {
            foreach (string key in jsonData["response"].Keys)
            {
                for (int i = 0; i < allFields.Count; i++)
                {
                    string fieldName = allFields[i];
                    if (key == userId)
                    {
                        string serverVal = jsonData["response"][key][fieldName].Value;
                        // Below zero means the local value goes into the server-update set; above
                        // zero means the local save takes the server value; zero changes nothing.
                        int compareResult = CompareFieldData(fieldName, serverVal);

                        if (compareResult < 0)
                        {
                            // Add throws on a duplicate key, so the field list must hold each name
                            // once.
                            dicServerUpdateFields.Add(fieldName, GetLocalFieldData(fieldName));
                        }

                        if (compareResult > 0)
                        {
                            dicLocalUpdateFields.Add(fieldName, serverVal);
                        }
                    }
                }
            }
        }

        // Local data is updated before the server write is started, and each side is touched only
        // when it has at least one changed field.
        if (dicLocalUpdateFields.Count != 0)
        {
            UpdateLocalArchiveData(dicLocalUpdateFields);
        }
        if (dicServerUpdateFields.Count!=0)
        {
            FacebookService.SetUserFBData(FacebookService.GetUserId(), dicServerUpdateFields,
                GetCallBackAfterSetServerData());
        }
        

    }

    //user data get from background from developer
    public abstract void UpdateLocalArchiveData(Dictionary<string, string> data);

    public abstract System.Action<bool> GetCallBackAfterSetServerData();

    public abstract List<string> GetInerestingFields();

    //each field class need to define their own compare method;
    //given fieldName, user's archieve data and the server val
    public abstract int CompareFieldData(string field,string serverVal);

    //the user's archive value of a field, sent up when it is the newer one
    public abstract string GetLocalFieldData(string field);

    public abstract string GetUserIdInEditor();
}
