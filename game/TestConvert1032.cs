/*
 * Converts between int and a base-32 string in which a character's index in code32 is its digit
 * value. When ifshow is set, two OnGUI buttons log the conversion of the inspector fields.
 */
using System;
using UnityEngine;

public class TestConvert1032 : MonoBehaviour {

    public bool ifshow;
    public int base10;
    public string base32;

    string code32 = "6B4ALXQ8CJYSNPTEUD73GMK9F5RWHZIV";



    private void OnGUI()
    {
        if (ifshow)
        {
            if (GUILayout.Button("10To32"))
            {
                Debug.Log(Base10To32(base10));
            }

            if (GUILayout.Button("32To10"))
            {
                Debug.Log(Base32To10(base32));
            }
        }
    }

    public string Base10To32(int n)
    {
        string returnvalue = string.Empty;
        // Digits come out least significant first and are prepended. For example, 33 gives index 1
        // and then 1, so the result is two copies of code32[1]. Zero or negative input returns
        // code32[0].
        while (n > 0)
        {
            int i = n % 32;
            n  = n/32;
            returnvalue = code32[i]+ returnvalue;
        }

        if (returnvalue != string.Empty)
        {
            return returnvalue;
        }
        else
        {
            return code32[0].ToString();
        }
    }

    public int Base32To10(string n)
    {
        int returnValue = 0;
        int len = n.Length - 1;
        int level = 1;
        int i = 0;
        // Reads from the last character with place values 1, 32, 1024 and so on; a character not
        // in code32 gets IndexOf -1 and adds nothing.
        for (; len >= 0; len--)
        {
            i = code32.IndexOf(n[len]);
            if (i > 0)
            {
                returnValue += i * level;
            }
            level *= 32;
            
        }
        return returnValue;
    }

}
